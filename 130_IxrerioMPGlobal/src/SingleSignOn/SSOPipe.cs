/*
 * Carries a string array over the local named pipe "SSOPipe". Send is the client side: it
 * connects, waiting up to one second, and writes the array. An instance is the server side: Start
 * launches a background thread whose loop opens a single-instance pipe, waits up to 120 seconds
 * for a connection, decodes the array and hands it to OnRequest. The handler receives null when
 * the wait times out, is cancelled or fails. Stop and Dispose cancel the wait and close the pipe.
 */
namespace Ixrerio.MP.Global.SingleSignOn
{
    using Core.Data;
    using System;
    using System.IO;
    using System.IO.Pipes;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;

    public class SSOPipe : IDisposable
    {
        public delegate void Request(string[] request);

        public event Request OnRequest;

        public static void Send(string[] t)
        {
            using (NamedPipeClientStream pipeClient = new NamedPipeClientStream(".", "SSOPipe", PipeDirection.Out))
            {
                pipeClient.Connect(1000);
                using (BinaryWriter writer = new BinaryWriter(pipeClient, Encoding.UTF8, true))
                {
                    WriteStrings(writer, t);
                }
            }
        }


        private NamedPipeServerStream _pipeServer;
        private bool _disposed;
        private readonly Thread _thread;
        /// <summary>
        /// Static, so it is shared by every instance: while any instance is started, Start on
        /// another returns without launching its thread, and Stop on any instance clears it.
        /// </summary>
        private static bool _started;
        /// <summary>
        /// Read as seconds through TimeSpan.FromSeconds, so each connection wait lasts at most two
        /// minutes.
        /// </summary>
        private const int Timeout = 120;
        private CancellationTokenSource _cts;

        public SSOPipe()
        {
            _thread = new Thread(async () => 
            {
                await Run();
            });
            _thread.SetApartmentState(ApartmentState.STA);
            _thread.Name = "SSOPipe Thread";
            _thread.IsBackground = true;
        }

        ~SSOPipe()
        {
            Dispose();
        }

        public void Start()
        {
            if (_disposed)
            {
                return;
            }

            if (_started)
            {
                return;
            }

            _started = true;
            _thread.Start();
        }

        public void Stop()
        {
            if (!_started)
            {
                return;
            }

            _started = false;
            // Cancelling the token and closing the pipe both end a pending Receive, which then
            // yields null.
            _cts?.Cancel();
            _pipeServer?.Close();
        }

        public void Dispose()
        {
            if (_disposed)
            {
                return;
            }

            _disposed = true;
            Stop();
            OnRequest = null;
        }

        private async Task Run()
        {
            // A delivered array, including null from a timeout, ends the loop through the break
            // below, and the using block then disposes the pipe. The loop repeats only when the
            // handler was not called.
            while (_started && !_disposed)
            {
                try
                {
                    using (_pipeServer = new NamedPipeServerStream("SSOPipe", PipeDirection.In, 1, PipeTransmissionMode.Message, PipeOptions.Asynchronous))
                    {
                        _cts = new CancellationTokenSource();
                        _cts.CancelAfter(TimeSpan.FromSeconds(Timeout));
                        var task = Receive(_pipeServer, _cts.Token);
                        // Copying the handler to a local keeps it callable even if Dispose clears
                        // OnRequest during the await.
                        if ((OnRequest != null) && _started)
                        {
                            var request = OnRequest;
                            request(await task);
                            break;
                        }
                    }
                }
                catch (ThreadAbortException)
                {
                }
                catch (IOException ex)
                {
                    Log.WriteLog(LogLevel.Error, ex.Message);
                }
                catch (Exception ex)
                {
                    Log.WriteLog(LogLevel.Error, ex.Message);
                }

                // Reached when the handler was not called above, for example after an exception;
                // any subscriber then receives null, and the loop runs again only while still
                // started.
                OnRequest?.Invoke(null);
            }
        }

        private static async Task<string[]> Receive(NamedPipeServerStream nps, CancellationToken ct)
        {
            try
            {
                // Any failure here, including cancellation by the timeout or by Stop, is swallowed
                // and turns into a null result.
                await nps.WaitForConnectionAsync(ct);
                // leaveOpen is true so the reader does not close the pipe; the using block in Run
                // owns it.
                using (BinaryReader reader = new BinaryReader(nps, Encoding.UTF8, true))
                {
                    string[] i = ReadStrings(reader);
                    if (i != null)
                    {
                        return await Task.FromResult(i);
                    }
                }
            }
            catch (Exception) { }

            return await Task.FromResult<string[]>(null);
        }

        /// <summary>
        /// Wire format: a 32-bit count, or -1 for a null array, then for each element a bool
        /// presence flag followed, when true, by a length-prefixed UTF-8 string. For example,
        /// {"/single_sign_on", null} is written as 2, true, the string, false.
        /// </summary>
        private static void WriteStrings(BinaryWriter writer, string[] values)
        {
            if (values == null)
            {
                writer.Write(-1);
                return;
            }

            writer.Write(values.Length);
            foreach (string value in values)
            {
                writer.Write(value != null);
                if (value != null)
                {
                    writer.Write(value);
                }
            }
        }

        private static string[] ReadStrings(BinaryReader reader)
        {
            int count = reader.ReadInt32();
            // A negative count marks the null array that WriteStrings encodes as -1.
            if (count < 0)
            {
                return null;
            }

            string[] values = new string[count];
            for (int index = 0; index < count; index++)
            {
                values[index] = reader.ReadBoolean() ? reader.ReadString() : null;
            }

            return values;
        }
    }
}
