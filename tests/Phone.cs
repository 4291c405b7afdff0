using System;
using System.IO;
using System.Linq;
using System.Threading;
using Android;
using BelriLor;
using BelriLor.Droid;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BelriLor.Tests
{
    /// <summary>The tests' phone: the app launched anew on the stand-in device.</summary>
    static class Phone
    {
        public static readonly string[] Categories = { "truck", "racing", "puzzle", "sports", "arcade", "quiz", "cards" };

        /// <summary>Launches the app, on a fresh game database unless told otherwise, and waits
        /// until SplashActivity's saves, which it does not await, are in.</summary>
        public static StandInDevice Launch(bool freshDatabase = true)
        {
            if (freshDatabase)
            {
                Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateTempSubdirectory().FullName);
            }
            var device = StandInDevice.Launch(typeof(MainActivity).Assembly);
            WaitFor(() => CatalogueSize() >= 14);
            return device;
        }

        public static int CatalogueSize() => Categories.Sum(c => new GameitemDatabase().GetItemsAsync(c).Result.Count);

        public static void WaitFor(Func<bool> condition)
        {
            for (int i = 0; i < 100 && !condition(); i++)
            {
                Thread.Sleep(50);
            }
            Assert.True(condition());
        }
    }
}
