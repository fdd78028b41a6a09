using System;


using System.IO.Pipes;



namespace CalviLor
{
    //The event data, this is what one subscribes to
    public class DataReceivedEventArgs
    {
        //The pipe that the data was on
        public string cPipe;
        //The data sent from the client
        public string cMessage;
    }

    //Delegate of the event handler
    public delegate void DataReceivedEventHandler(object sender, DataReceivedEventArgs e);

    public class PipeSend
    {
        /// <summary>
        /// One client instance is reused for every message sent on cOutPipe.
        /// </summary>
        PipeClient cPipeClient;
        string cOutPipe;

        public PipeSend(string pOutPipe)
         {
            cOutPipe = pOutPipe;
            cPipeClient = new PipeClient();
        }

        public void Send(string pMessage)
        {
            
            // Waits at most 1000 ms for the receiver; if none connects, the message is dropped
            // without an error.
            cPipeClient.Send(pMessage , cOutPipe, 1000);
        }
    }

    //OBRAVO Pipe class 
    //Uses two pipes, one from client-> server, and one from server -> client
    //Pipe from server -> client is implimented using simple write via the client
    public class PipeReceive
    {
        PipeServer cPipeServer;
        string cInPipe;

        //Raised whenever data is sent from the client
        public event DataReceivedEventHandler DataReceived;

        /// <summary>
        /// Listening starts before the handler is attached, so a message arriving in that gap finds
        /// PipeMessage with no subscriber.
        /// </summary>
        public PipeReceive(string pInPipe)
        
        {
           
            cInPipe = pInPipe;
            
            //Start the pipe server
            cPipeServer = new PipeServer();
            cPipeServer.Listen(cInPipe);
            cPipeServer.PipeMessage += cPipeServer_PipeMessage;


        }


        //Called when there is a message on the in pipe
        void cPipeServer_PipeMessage(string pReply)
        {

            
            // With no subscriber the message is discarded.
            if (DataReceived != null)
            {
                
                //Raise the event
                DataReceivedEventArgs dpe = new DataReceivedEventArgs();
                // The args carry the inbound pipe name so one handler can serve several receivers.
                dpe.cPipe = cInPipe;
                dpe.cMessage = pReply;

                // Runs on the pipe callback thread, not the UI thread, so Windows Forms handlers
                // must marshal before touching controls.
                DataReceived(this, dpe);

            }

        }


    }
}
