/*
 * Loads one CSV from a Resources text asset in Awake and answers lookups on it; StoryControl and
 * SecondRobot call its GetStringByIdAndName through their Say overrides. Lines are split on
 * newline and fields on comma, with row 0 holding column headers and column 0 holding row ids. The
 * Me and Robot helpers at the end query the separate CSV singleton, not this component's data.
 */
using System.Collections.Generic;
using UnityEngine;

public class ReadCsv:MonoBehaviour
{
    [Tooltip("读取一个csv文件的内容，无需输入后缀")]
    public string fileName;
    /// <summary>
    /// One string array per line, header row first.
    /// </summary>
    public List<string[]> m_ArrayData;

    void Awake()
    {
        m_ArrayData = new List<string[]>();
        // Loading in Awake lets other scripts' Start methods read the table.
        LoadFile(fileName);
    }
    
    /// <summary>
    ///  加载文件
    /// </summary>
    /// <param name="fileName" > 文件路径+文件名（读取的是cvs文件）</param>
    public void LoadFile(string fileName)
    {
        //  每次加载的时候，先清空一下，防止数据重复
        m_ArrayData.Clear();

        TextAsset sr = null;
        try
        {
            // fileName is a path under a Resources folder with no extension; Resources.Load
            // returns null when nothing matches, which the next check handles.
            sr = Resources.Load<TextAsset>(fileName);
        }
        catch
        {
            Debug.Log("dont find");
            return;
        }
        if (sr == null)
        {
            Debug.Log("dont find");
            return;
        }
        // Splits on '\n' only, so every line, including an empty last one, becomes a row.
        string [] TotalStr = sr.text.Split('\n');
        //循环读取每一行，并将每一行的数据都存到m_ArrayData中
        for(int i = 0; i < TotalStr.Length; i++)
        {
            //  每一行的数据是以逗号隔开，所以分割它
            string[] temp = TotalStr[i].Split(',');
            m_ArrayData.Add(temp);
        }
        
    }

    /// <summary>
    ///  得到CSV中的字符串
    /// </summary>
    /// <param name="row"> 行</param>
    /// <param name="col"> 列</param>
    /// <returns></returns>
    public string GetString(int row, int col)
    {
        return m_ArrayData[row][col];
    }

    /// <summary>
    ///  得到CSV中的整型数
    /// </summary>
    /// <param name="row"></param>
    /// <param name="col"></param>
    /// <returns></returns>
    public int GetInt(int row, int col)
    {
        return int.Parse(m_ArrayData[row][col]);
    }


    /// <summary>
    /// 通过关键词读取
    /// </summary>
    /// <returns></returns>
    public string GetStringByIdAndName(string id, string name)
    {
        // An empty table, an unknown id and an unknown column all return an empty string, which
        // callers treat as no content.
        if (m_ArrayData.Count <= 0)
        {
            return "";
        }
        int row = m_ArrayData.Count;
        int line = m_ArrayData[0].Length;
        // Row 0 is the header; the first data row whose first cell equals id wins, and its cell
        // under the first header equal to name is returned.
        for (int i = 1; i < row; i++)
        {
            if (m_ArrayData[i][0] == id)
            {
                for (int j = 0; j < line; j++)
                {
                    if (m_ArrayData[0][j] == name)
                    {
                        return m_ArrayData[i][j];
                    }
                }
            }
        }
        return "";
    }

    /// <summary>
    /// Column headers used by the helpers below.
    /// </summary>
    readonly string m = "me";
    readonly string r = "robot";

    /// <summary>
    /// 用数字提取string
    /// </summary>
    public string MeGetString_byNumberId(int id)
    {
        // Reads the "me" column of the CSV singleton, whatever fileName this component loaded.
        return CSV.GetInstance().GetStringByNumberIdAndName(id, m);
    }

    public string RobotGetString_byNumberId(int id)
    {
       return CSV.GetInstance().GetStringByNumberIdAndName(id, r);

    }
    public string MeGetString(string id)
    {
        return CSV.GetInstance().GetStringByIdAndName(id, m);
    }

    public string RobotGetString(string id)
    {
        return CSV.GetInstance().GetStringByIdAndName(id, r);

    }
}
