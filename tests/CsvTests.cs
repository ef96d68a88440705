using System.IO;
using UnityEngine;
using Xunit;

public class CsvTests : GameTest
{
    //任务12：磁盘上的CSV，按id和列名找到每一行每一列
    [Fact]
    public void LoadedFileFindsFirstAndLastRowAndLastColumn()
    {
        string path = Directory.CreateTempSubdirectory().FullName;
        File.WriteAllText(Path.Combine(path, "talk.csv"), "id,me,robot\n1,你好,在\n2,再见,拜拜\n");
        CSV.GetInstance().LoadFile(path, "talk.csv");
        var read = new GameObject("Csv").AddComponent<ReadCsv>();

        Assert.Equal("你好", read.MeGetString("1"));
        Assert.Equal("在", read.RobotGetString("1"));
        Assert.Equal("拜拜", read.RobotGetString_byNumberId(2));
        Assert.Equal("再见", read.MeGetString_byNumberId(2));
        Assert.Equal("", read.RobotGetString("3"));
    }
}
