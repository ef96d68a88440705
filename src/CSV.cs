/*
 * Process-wide singleton table loaded from a file on disk with File.OpenText. Each line is split
 * on commas with no quoting, row 0 is read as column headers and column 0 as row ids.
 * GetStringByIdAndName is the keyed lookup that ReadCsv's Me and Robot helpers use, while
 * GetString and GetInt index by position.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class CSV
{
    private static CSV csv;
    public List<string[]> m_ArrayData;

    // 得到公共的实例对象
    public static CSV GetInstance()
    {
        // Created lazily on the first call; every later call returns the same object, so a new
        // load replaces the data for all users.
        if (csv == null)
        {
            csv = new CSV();
        }
        return csv;
    }

    //  构造函数
    private CSV()
    {
        //  创建一个空的容器，用来装载我们读出的csv的数据
        m_ArrayData = new List<string[]>();
    }

    /// <summary>
    ///  加载文件
    /// </summary>
    /// <param name="fileName" > 文件路径+文件名（读取的是cvs文件）</param>
    public void LoadFile(string path, string fileName)
    {
        //  每次加载的时候，先清空一下，防止数据重复
        m_ArrayData.Clear();

        // If the file cannot be opened the table stays empty after the Clear above, so lookups
        // return an empty string.
        StreamReader sr = null;
        try
        {
            // The name is used as given, extension included, joined to the path with "//".
            sr = File.OpenText(path + "//" + fileName);
        }
        catch
        {
            Debug.Log("dont find");
            return;
        }

        //  定义一行数据
        string line;

        //  循环读取每一行，并将每一行的数据都存到m_ArrayData中
        while ((line = sr.ReadLine()) != null)
        {
            //  每一行的数据是以逗号隔开，所以分割它
            string[] temp = line.Split(',');
            // Rows may have different lengths; nothing pads them.
            m_ArrayData.Add(temp);
        }
        //  关闭读取流
        sr.Close();
        sr.Dispose();
    }

    /// <summary>
    ///  得到CSV中的字符串
    /// </summary>
    /// <param name="row"> 行</param>
    /// <param name="col"> 列</param>
    /// <returns></returns>
    public string GetString(int row, int col)
    {
        // Throws if row or col is outside the loaded data.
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
        // int.Parse throws on an empty or non-numeric cell.
        return int.Parse(m_ArrayData[row][col]);
    }

    public string GetStringByNumberIdAndName(int id, string name)
    {
        return GetStringByIdAndName(id.ToString(), name);
    }
    /// <summary>
    /// 通过关键词读取
    /// </summary>
    /// <returns></returns>
    public string GetStringByIdAndName(string id, string name)
    {
        // An unloaded table gives an empty string, the same result as a missing id or column.
        if (m_ArrayData.Count <= 0)
        {
            return "";
        }
        int row = m_ArrayData.Count;
        int line = m_ArrayData[0].Length;
        int i = 1;
        // Scans from row 1, skipping the header row; the first row whose first cell equals id and
        // the first header equal to name decide the result, e.g. id "101" and name "robot" return
        // that row's cell under the "robot" header.
        while (i < row)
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
            i++;
        }
        return "";
    }
}
