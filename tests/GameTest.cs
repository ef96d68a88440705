using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// 每个测试从脚本和引擎静态量的初值开始（Unity 进入播放模式时也会重新加载）
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        foreach (var assembly in new[] { typeof(BasicAnalyse).Assembly, typeof(GameObject).Assembly })
            foreach (var type in assembly.GetTypes())
            {
                if (type.IsGenericTypeDefinition || type.Name.Contains('<'))
                    continue;
                foreach (var field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!field.IsLiteral && !field.IsInitOnly)
                        field.SetValue(null, field.FieldType.IsValueType ? System.Activator.CreateInstance(field.FieldType) : null);
                if (type.TypeInitializer == null)
                    continue;
                //再跑一遍静态构造（字段初值）
                var init = new DynamicMethod("init", null, System.Type.EmptyTypes, type.Module, true);
                var il = init.GetILGenerator();
                il.Emit(OpCodes.Call, type.TypeInitializer);
                il.Emit(OpCodes.Ret);
                init.Invoke(null, null);
            }
    }

    //主线聊天里出现过的话，按顺序
    protected static List<string> Said()
    {
        var boxes = new[] { "RobotSend", "ISend", "RobotName", "MyName" }.Select(box => box + "Bubble(Clone)");
        return Engine.Objects.Where(go => boxes.Contains(go.name)).Select(go => go.GetComponent<Text>().text).ToList();
    }

    protected static string Shown(string name)
    {
        return Phone.Named(name).GetComponent<Text>().text;
    }

    //点选项，再点发送键
    protected static void Answer(int choice, string prefix = "")
    {
        Phone.Do("tap " + prefix + "Choice" + choice);
        Phone.Do("tap " + prefix + "Send");
    }

    protected static object Static(string name)
    {
        return typeof(BasicAnalyse).GetField(name, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).GetValue(null);
    }

    protected static void SetStatic(string name, object value)
    {
        typeof(BasicAnalyse).GetField(name, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).SetValue(null, value);
    }

    protected static object Run(object target, string method, params object[] args)
    {
        return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(target, args);
    }
}
