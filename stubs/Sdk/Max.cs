// Stand-in for AppLovin's MAX SDK: SetVariable keeps the variables that ad targeting would read.
using System.Collections.Generic;

public static class MaxSdk
{
    public static Dictionary<string, string> Variables = new Dictionary<string, string>();

    public static void SetVariable(string key, string value) => Variables[key] = value;
}
