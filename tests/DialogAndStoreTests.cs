using System;
using System.Diagnostics;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class T2Probe
{
    readonly ITestOutputHelper o;
    public T2Probe(ITestOutputHelper o) { this.o = o; }
    [Fact]
    public void Probe()
    {
        var sw = Stopwatch.StartNew();
        Game.Start(() => PlayerPrefs.SetString("Language", "en"));
        o.WriteLine("start " + sw.ElapsedMilliseconds);
        sw.Restart();
        Game.Run(120);
        o.WriteLine("run120 " + sw.ElapsedMilliseconds);
        o.WriteLine("appodeal cctor " + (typeof(AppodealAds.Unity.Api.Appodeal).TypeInitializer != null));
        o.WriteLine("purchaser cctor " + (typeof(Purchaser).TypeInitializer != null));
        o.WriteLine("UP cctor " + (typeof(UnityEngine.Purchasing.UnityPurchasing).TypeInitializer != null));
        o.WriteLine("adman cctor " + (typeof(AdMan).TypeInitializer != null));
        o.WriteLine("doyoulike cctor " + (typeof(DoYouLikeThisApp).TypeInitializer != null));
        o.WriteLine(string.Join("\n", Game.Output));
        throw new Exception("show");
    }
}
