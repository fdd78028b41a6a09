using System;
using System.Text;
using System.IO.Pipes;


namespace CalviLor
{
    public delegate void DelegateMessage(String Reply);

    /// <summary>
    /// A simple Pipe server for basic async communication
    /// </summary>
    class PipeServer
    {
        public event DelegateMessage PipeMessage;
        string cPipeName;
       
        /// <summary>
        /// The main function of the pipe server
        /// </summary>
        public void Listen(string PipeName)
        {
            // Errors while creating the pipe, such as the name already being in use, are swallowed
            // and nothing is listening.
            try
            { 
                cPipeName = PipeName;

                // Allows one instance, so only one sender can be connected at a time; others time
                // out until the server is recreated.
                var PipeServer = new NamedPipeServerStream(
                                                       PipeName,
                                                       PipeDirection.In,
                                                       1,
                                                       PipeTransmissionMode.Byte,
                                                       PipeOptions.Asynchronous);
                // Wait for a connection
                 PipeServer.BeginWaitForConnection(WaitForConnectionCallBack,PipeServer);
            }
            catch (Exception)
            {
            }
        }

        private void WaitForConnectionCallBack(IAsyncResult iar)
        {
            try
            {
                // Get the pipe
                NamedPipeServerStream pipeServer = (NamedPipeServerStream)iar.AsyncState;
                // End waiting for the connection
                pipeServer.EndWaitForConnection(iar);

                // A single read of up to 255 bytes; anything longer is left unread and lost when
                // the pipe is closed.
                byte[] buffer = new byte[255];

                
                // Read the incoming message
                int bytesRead = pipeServer.Read(buffer, 0, 255);

                // Convert byte buffer to string
                string reply = Encoding.UTF8.GetString(buffer, 0, bytesRead) ;
              
                // Pass message back to calling form
                if (PipeMessage != null) PipeMessage(reply);
                


                // Kill original sever and create new wait server
                pipeServer.Close();
                pipeServer = null;
                // The name is reused by creating a fresh instance, since a single-instance server
                // is closed after each sender.
                pipeServer = new NamedPipeServerStream(
                                                      cPipeName,
                                                      PipeDirection.In,
                                                      1,
                                                      PipeTransmissionMode.Byte,
                                                      PipeOptions.Asynchronous);
                // Recursively wait for the connection again and again....
                pipeServer.BeginWaitForConnection(WaitForConnectionCallBack, pipeServer);
            }
            catch (Exception)
            {
                // Release this pipe and wait for the next connection again
                ((NamedPipeServerStream)iar.AsyncState).Close();
                Listen(cPipeName);
            }



        }
    }
}
