/*
 * Resets a set of saved window and layout settings by writing the same value, Constants.strError,
 * to ten named entries through one RegistryAccessClass instance, with the "Startup Behaviour"
 * string passed to every call. The writes run in sequence and their results fold into one success
 * flag, which decides the message printed to the console. Any exception skips the remaining writes
 * and prints its message instead, and both paths wait for Enter before the program exits.
 */
using System;
using VALLAREX.BasicApplicationLayer.Defines;
using VALLAREX.BasicApplicationLayer.IO;

namespace EvraTia
{
    class Program
    {
        static void Main(string[] args)
        {
            try
            {
                // Starts true and only ever turns false, so a single failed write marks the whole
                // reset as failed while the remaining writes still run.
                bool bRet = true;

                // These strings are the setting names passed as the second argument of each write;
                // resetting another setting needs both a name here and its own call below.
                string strLastLocationLeft = "LastLocationLeft";
                string strLastLocationTop = "LastLocationTop";
                string strLastWidth = "LastWidth";
                string strLastHeight = "LastHeight";
                string strLastState = "LastState";
                string strSplitHelpCollapse = "SplitHelpCollapse";
                string strSplitTraceCollapse = "SplitTraceCollapse";
                string strSplitHelpFactor = "SplitHelpFactor";
                string strSplitTraceFactor = "SplitTraceFactor";
                string strLastZoomFactor = "LastZoomFactor";
                string strStartupBehaviour = "Startup Behaviour";

                // One accessor serves all ten writes, and its constructor argument is fixed here.
                RegistryAccessClass ra = new RegistryAccessClass("Zenririx ALADIN 6");

                // A false return does not stop the sequence: if only the height write fails, the
                // other nine still run and bRet ends false.
                if (!ra.SetRegistrySValue(Constants.strError,
                                          strLastWidth,
                                          strStartupBehaviour))
                {
                    bRet = false;
                }

                if (!ra.SetRegistrySValue(Constants.strError,
                                          strLastHeight,
                                          strStartupBehaviour))
                {
                    bRet = false;
                }

                if (!ra.SetRegistrySValue(Constants.strError,
                                          strLastLocationLeft,
                                          strStartupBehaviour))
                {
                    bRet = false;
                }

                if (!ra.SetRegistrySValue(Constants.strError,
                                          strLastLocationTop,
                                          strStartupBehaviour))
                {
                    bRet = false;
                }

                if (!ra.SetRegistrySValue(Constants.strError,
                                          strLastState,
                                          strStartupBehaviour))
                {
                    bRet = false;
                }

                if (!ra.SetRegistrySValue(Constants.strError,
                                          strSplitHelpCollapse,
                                          strStartupBehaviour))
                {
                    bRet = false;
                }

                if (!ra.SetRegistrySValue(Constants.strError,
                                          strSplitTraceCollapse,
                                          strStartupBehaviour))
                {
                    bRet = false;
                }

                if (!ra.SetRegistrySValue(Constants.strError,
                                          strSplitHelpFactor,
                                          strStartupBehaviour))
                {
                    bRet = false;
                }

                if (!ra.SetRegistrySValue(Constants.strError,
                                          strSplitTraceFactor,
                                          strStartupBehaviour))
                {
                    bRet = false;
                }

                if (!ra.SetRegistrySValue(Constants.strError,
                                          strLastZoomFactor,
                                          strStartupBehaviour))
                {
                    bRet = false;
                }

                // Success is reported only when all ten writes returned true.
                if (bRet == true)
                {
                    Console.WriteLine("Display setting successfully completed.");
                }
                else
                {
                    Console.WriteLine("Error! Display setting reset was not possible.");
                }

                // Holds the console open until Enter is pressed so the result can be read.
                Console.ReadLine();
            }
            catch (Exception ex)
            {
                // Any writes completed before the exception are not undone; the exception text is
                // appended on a new line after the error message.
                Console.WriteLine("Error! Display setting reset was not possible." + Environment.NewLine + ex.Message);
                Console.ReadLine();
            }
        }
    }
}
