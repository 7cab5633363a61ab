/*
 * Runs each logging path inside CaptureConsole and checks the console text: queue analytics events
 * with their parameters, exceptions sorted by level, sketch messages filtered by level, and a
 * SerializedLogger started twice under a Thai culture.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using Shared.Logging;
using Sketch.Interface;
using Xunit;

namespace Ixrerio.Tests
{
    // Shared.Logging: analytics events and logged exceptions go, with no analytics server here,
    // through the shared AnalyticsWrapper to its logger; the loggers joined as the programs join
    // them (a CompositeLogger of AnalyticsLogger and ConsoleLogger, a SketchLocalLogger on top).
    public class SharedLoggingTests
    {
        static string CaptureConsole(Action action)
        {
            var saved = Console.Out;
            var writer = new StringWriter();
            Console.SetOut(writer);
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(saved);
                // SharedInstance is static, so it is cleared even when the action throws, and a
                // wrapper set in one capture does not carry into another test.
                AnalyticsWrapper.SharedInstance = null;
            }
            return writer.ToString();
        }

        [Fact]
        public void QueueEventsReachTheAnalyticsLogWithTheirParameters()
        {
            string output = CaptureConsole(() =>
            {
                AnalyticsWrapper.SharedInstance = new DesktopAnalyticsWrapper { Logger = new ConsoleLogger() };
                QueueLogger.EnqueuedItem(QueueItem.SuperItemsDownload);
                QueueLogger.FinishedProcessing(QueueItem.SuperItemsDownload, true);
            });

            // The strings are matched exactly, including the double spaces after the dash and
            // after each parameter name, so any change in the event formatting breaks these
            // asserts.
            Assert.Contains("Info: [AnalyticsEvent -  Queue: Enqueue Item], Queue Item Type:  => Super Items Download, Is from database:  => False" + Environment.NewLine, output);
            Assert.Contains("Info: [AnalyticsEvent -  Queue: Process Item], Queue Item Type:  => Super Items Download, Succeeeded => True [end]", output);
        }

        [Fact]
        public void ExceptionGoesToAnalyticsWithMemoryUsageOnlyFromErrorLevel()
        {
            // The same pairing the programs use: each logged exception goes to AnalyticsLogger and
            // then to ConsoleLogger.
            var composite = new CompositeLogger(new IMobileLogger[] { new AnalyticsLogger(), new ConsoleLogger() });
            string output = CaptureConsole(() =>
            {
                AnalyticsWrapper.SharedInstance = new DesktopAnalyticsWrapper { Logger = new ConsoleLogger() };
                composite.LogException(ExceptionLevel.Info, new InvalidOperationException("minor"), new Dictionary<string, string>());
                composite.LogException(ExceptionLevel.Error, new InvalidOperationException("queue broke"),
                    new Dictionary<string, string> { { "File Path", "/tmp/q.db" } });
            });

            // The console logger prints both; analytics (its "Info: " writes) takes only the Error one.
            Assert.Contains("System.InvalidOperationException: minor", output);
            Assert.DoesNotContain("Info: System.InvalidOperationException: minor", output);
            // The Error exception's parameters reach analytics as "name: value" lines joined by
            // "\n", followed by the memory in use.
            Assert.Contains("Info: File Path: /tmp/q.db\nTotal Memory In Use: ", output);
            Assert.Contains("Info: System.InvalidOperationException: queue broke", output);
        }

        [Fact]
        public void SketchMessagesPassTheSketchFilterAndKeepTheirLevel()
        {
            var sketchLogger = new SketchLocalLogger(new CompositeLogger(new IMobileLogger[] { new AnalyticsLogger(), new ConsoleLogger() }));
            string output = CaptureConsole(() =>
            {
                sketchLogger.Log(SketchLogLevel.Debug, "wall detail");
                sketchLogger.Log(SketchLogLevel.Warning, "room not closed");
                sketchLogger.Log(SketchLogLevel.None, "never");
            });

            // The whole output must be one Warning line. Debug and None messages print nothing,
            // and the Warning passes once with its level kept.
            Assert.Equal("Warning: room not closed" + Environment.NewLine, output);
        }

        [Fact]
        public void TodaysLogSurvivesTheNextStartUnderAThaiBuddhistCalendar()
        {
            string dir = Path.Combine(Path.GetTempPath(), "serialized-log-" + Guid.NewGuid().ToString("N"));
            CultureInfo saved = Thread.CurrentThread.CurrentCulture;
            try
            {
                var thai = new CultureInfo("th-TH");
                // In this calendar the year count runs 543 ahead of the Gregorian one, so date
                // text formatted with the current culture differs from the invariant form.
                thai.DateTimeFormat.Calendar = new ThaiBuddhistCalendar();
                Thread.CurrentThread.CurrentCulture = thai;
                new SerializedLogger(dir).Log(MessageLevel.Info, MessageSensitivity.Anonymous, "first start");

                new SerializedLogger(dir);

                // The second SerializedLogger acts as the next start. Two files are expected after
                // it, so the log written on the first start must still be there.
                Assert.Equal(2, Directory.GetFiles(dir).Length);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = saved;
                Directory.Delete(dir, true);
            }
        }
    }
}
