using System;
using System.Text;
using System.IO.Pipes;


namespace CalviLor
{
    /// <summary>
    /// Sends one message per call over an outbound named pipe on the local machine, opening a new
    /// connection each time.
    /// </summary>
    class PipeClient
    {
       
        public void Send(String SendStr, string PipeName, int TimeOut = 1000)
        {
            
            try
            {
                var PipeClient = new NamedPipeClientStream(".", PipeName, PipeDirection.Out, PipeOptions.Asynchronous);
                PipeClient.Connect(TimeOut);

                // A UTF-8 message longer than 255 bytes is cut off by the receiving server, which
                // reads only that much.
                var buffer = Encoding.UTF8.GetBytes(SendStr);
                PipeClient.BeginWrite(buffer, 0, buffer.Length, AsyncSend, PipeClient);

                // Blocks until the reader has consumed the bytes, so Send returns only after
                // delivery even though the write was started asynchronously.
                PipeClient.WaitForPipeDrain();
                PipeClient.Flush();
                PipeClient.Dispose();
            }
            catch (TimeoutException)
            {
                //If timed out, then the server is not present 
            }
        }

        /// <summary>
        /// Completes the write on the stream passed as the async state; Send owns its disposal.
        /// Failures here are swallowed.
        /// </summary>
        void AsyncSend(IAsyncResult iar)
        {
            try
            {
                // Get the pipe
                NamedPipeClientStream pipeStream = (NamedPipeClientStream)iar.AsyncState;
                // End the write
                pipeStream.EndWrite(iar);
                pipeStream.Flush();
            }
            catch (Exception)
            {
              
            }
        }

    }
}
