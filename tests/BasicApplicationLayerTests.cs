/*
 * Two registry and logging checks. The first seeds ten current-user registry values and runs the
 * non-public static Main of the EvraTia assembly by reflection, with the console redirected to
 * strings. It expects one exact message, the single line end consumed and every value set to
 * Constants.strError. The second expects RegistryAccessClass to report a refused write, and Logger
 * to append a thrown exception with its stack trace to VALLAREX.log under the roaming application
 * data folder.
 */
using System;
using System.IO;
using System.Reflection;
using Microsoft.Win32;
using VALLAREX.BasicApplicationLayer.Defines;
using VALLAREX.BasicApplicationLayer.IO;
using VALLAREX.BasicApplicationLayer.IO.Logging;
using Xunit;

namespace VALLAREX.Tests
{
    public class EvraTiaTests
    {
        [Fact]
        public void MainResetsTheTenLayoutValuesAndWaitsForEnter()
        {
            string[] names = { "LastWidth", "LastHeight", "LastLocationLeft", "LastLocationTop", "LastState",
                "SplitHelpCollapse", "SplitTraceCollapse", "SplitHelpFactor", "SplitTraceFactor", "LastZoomFactor" };
            const string keyPath = @"Software\Zenririx ALADIN 6\Startup Behaviour";
            // CreateSubKey also creates the key when it is absent, so seeding works on a fresh
            // user profile.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(keyPath))
            {
                foreach (string name in names)
                    key.SetValue(name, "1234");
            }

            // GetMethod returns null unless Main is static and non-public, and the Invoke below
            // then throws.
            MethodInfo main = Assembly.Load("EvraTia").GetType("EvraTia.Program").GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic);
            TextReader oldIn = Console.In;
            TextWriter oldOut = Console.Out;
            // One line end stands for a single press of Enter; the Peek of -1 below shows that
            // Main read it.
            StringReader input = new StringReader(Environment.NewLine);
            StringWriter output = new StringWriter();
            try
            {
                Console.SetIn(input);
                Console.SetOut(output);
                main.Invoke(null, new object[] { new string[0] });
            }
            finally
            {
                // Restored in finally so that a throwing Main still leaves later tests with the
                // real console.
                Console.SetIn(oldIn);
                Console.SetOut(oldOut);
            }

            Assert.Equal("Display setting successfully completed." + Environment.NewLine, output.ToString());
            Assert.Equal(-1, input.Peek());
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(keyPath))
            {
                foreach (string name in names)
                    Assert.Equal(Constants.strError, key.GetValue(name));
            }
        }
    }

    public class BasicApplicationLayerTests
    {
        [Fact]
        public void SetRegistrySValueReturnsFalseWhenTheRegistryRefusesTheWrite()
        {
            RegistryAccessClass registry = new RegistryAccessClass("VALLAREX.Tests");

            Assert.False(registry.SetRegistrySValue("value", "name", new string('x', 300)));
        }

        [Fact]
        public void LogAppendsTheExceptionToTheLogFile()
        {
            // The Guid keeps the message unique in the shared, appended log, so the asserts find
            // this run's entry and not an older one.
            string message = "logged " + Guid.NewGuid();
            Exception thrown;
            try
            {
                throw new InvalidOperationException(message);
            }
            catch (Exception ex)
            {
                thrown = ex;
            }

            new Logger().Log(thrown);

            string log = File.ReadAllText(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "VALLAREX", "VALLAREX.log"));
            Assert.Contains("System.InvalidOperationException: " + message, log);
            Assert.Contains(nameof(LogAppendsTheExceptionToTheLogFile), log.Substring(log.IndexOf(message)));
        }
    }
}
