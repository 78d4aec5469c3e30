using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using LionStudios.GDPR;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Each test starts a fresh player on a portrait phone in English, with its own PlayerPrefs file.
    /// </summary>
    public abstract class GameTest : IDisposable
    {
        protected GameTest()
        {
            PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".json");
            Screen.SetResolution(1080, 1920, true);
            CultureInfo.CurrentUICulture = new CultureInfo("en-US");
            Application.platform = RuntimePlatform.Android;
            Restart();
        }

        /// <summary>
        /// Restarts the player as a new process would: the scene emptied, the assets unloaded and
        /// the static fields of the scripts and of the SDK stand-ins back to their first values.
        /// PlayerPrefs keeps its file, and the servers' stand-ins keep what they hold.
        /// </summary>
        protected static void Restart()
        {
            Engine.Reset();
            string[] sdks = { "Facebook", "com.adjust", "UnityEngine.Purchasing", "Lion", "MaxSdk" };
            Type[] stands = typeof(Engine).Assembly.GetTypes().Where(t => sdks.Any((t.Namespace ?? t.Name).StartsWith)).Append(typeof(GUI)).Append(typeof(ADManager)).ToArray();
            Type[] game = typeof(BribeNor).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters).ToArray();
            foreach (Type type in stands.Concat(game).Concat(game.SelectMany(Bases)).Distinct())
            {
                foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsLiteral && !f.IsInitOnly)
                        f.SetValue(null, null);
                if (type.TypeInitializer == null)
                    continue;
                // Invoking a type initializer through reflection does nothing here: call it from IL.
                var init = new DynamicMethod("init", null, Type.EmptyTypes, type.Module, true);
                init.GetILGenerator().Emit(OpCodes.Call, type.TypeInitializer);
                init.GetILGenerator().Emit(OpCodes.Ret);
                init.Invoke(null, null);
            }
        }

        private static System.Collections.Generic.IEnumerable<Type> Bases(Type t)
        {
            for (Type b = t.BaseType; b != null && b.IsGenericType; b = b.BaseType)
                yield return b;
        }

        public void Dispose()
        {
            Engine.Reset();
            File.Delete(PlayerPrefs.FilePath);
        }
    }
}
