// Stand-in for Mono.Android's Android.Content, Android.Content.PM and Android.Content.Res.
using System;
using System.IO;
using Android.Content.Res;
using Android.OS;

namespace Android.Content
{
    public class Context
    {
        public const string PowerService = "power";

        readonly PowerManager powerManager = new PowerManager();

        public AssetManager Assets { get; } = new AssetManager();

        public object GetSystemService(string name) => name == PowerService ? powerManager : null;
    }
}

namespace Android.Content.Res
{
    /// <summary>Reads the app's Assets/ folder, copied next to the build output.</summary>
    public class AssetManager
    {
        public Stream Open(string fileName) => File.OpenRead(Path.Combine(AppContext.BaseDirectory, "Assets", fileName));
    }
}

namespace Android.Content.PM
{
    public enum ScreenOrientation { Landscape = 0 }

    [Flags]
    public enum ConfigChanges { ScreenSize = 1024 }

    public enum Permission { }
}
