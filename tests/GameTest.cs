using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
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
}
