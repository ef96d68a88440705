/// <summary>
/// 显示对话记录的对话框，另有日期行和时间行
/// </summary>
public class DisplayDialoge : SendDialog
{
    /// <summary>
    /// Date and time lines go through the same Send as ordinary lines.
    /// </summary>
    public void SendDate(string date)
    {
        Send(date);
    }

    public void SendDateTime(string time)
    {
        Send(time);
    }
}
