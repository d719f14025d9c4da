// Stand-in for the Umeng analytics plug-in (an analytics service, not to be had here): page
// visits are printed instead of being sent.
using System;

public class UmengService
{
    public static void PageBegin(string pageName)
    {
        Console.WriteLine("Umeng page begin: " + pageName);
    }

    public static void PageEnd(string pageName)
    {
        Console.WriteLine("Umeng page end: " + pageName);
    }
}
