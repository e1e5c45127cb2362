using System;
using System.IO;
using UnityEngine;
using Xunit;

// The stand-ins' state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts with no saved PlayerPrefs, and reads what the scripts and stand-ins write.
public abstract class HostTest
{
    protected HostTest() => PlayerPrefs.DeleteAll();

    protected static string Output(Action action)
    {
        var console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }
}
