// Stand-in for Mono.Android's Android.OS: saved state, the device's API level and the power manager.
namespace Android.OS
{
    public class Bundle { }

    public enum BuildVersionCodes { NMr1 = 25, R = 30 }

    public static class Build
    {
        public static class VERSION
        {
            /// <summary>The stand-in device runs Android 7.1.2 unless a test sets another level.</summary>
            public static BuildVersionCodes SdkInt { get; set; } = BuildVersionCodes.NMr1;
        }
    }

    public enum WakeLockFlags { Full = 26 }

    public class PowerManager
    {
        /// <summary>The flags of the last lock acquired, for the host to read; 0 while none is held.</summary>
        public WakeLockFlags HeldLock { get; private set; }

        public WakeLock NewWakeLock(WakeLockFlags levelAndFlags, string tag) => new WakeLock(this, levelAndFlags);

        public class WakeLock
        {
            readonly PowerManager manager;
            readonly WakeLockFlags flags;

            internal WakeLock(PowerManager manager, WakeLockFlags flags) { this.manager = manager; this.flags = flags; }

            public void Acquire() => manager.HeldLock = flags;
        }
    }
}
