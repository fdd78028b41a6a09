/*
 * A host plugin that reads an NMEA GPS from a serial port and supplies its position when the host
 * asks for a geolocation. AddToMenu must run first: it builds the GPS menu, creates and subscribes
 * to the parser, hooks the host's GeoLocationProvider and starts a two-second timer. Start opens
 * the port with the port and baud that the Port and Baud menus saved in the current user's
 * registry. Serial data is queued on the port's event thread and drained by the timer on the UI
 * thread into lines for the parser, whose GGA event updates the cached position and validity flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using LanlaNex;
using System.Collections.Concurrent;
using System.IO.Ports;
using System.Windows.Forms;
using Microsoft.Win32;
using GPS;

namespace OCalcProPlugin
{
	public class Plugin : PPLPluginInterface
	{
		public PLUGIN_TYPE Type { get { return PLUGIN_TYPE.FormBefore; } }
		public string Name { get { return "GPS_Plugin"; } }
		// preferably unique name
		public string Description { get { return Name; } }
		// description to show in list dialog

		private PPLMain cPPLMain;
		/// <summary>
		/// Non-null exactly while a port is open, and the Start and Stop guards and the menu
		/// enabling all depend on it.
		/// </summary>
		private SerialPort cSerialPort;

		// Flag tells whether the data from the gps receiver is valid
		private bool cValid;

		public void AddForm(PPLMain pPPLMain)
		{
			throw new NotImplementedException(Name + " is not a docked plugin.");
		}

		/// <summary>
		/// Only the first tool strip item is examined. If it is a drop-down, GPS and then a
		/// separator are inserted before its last entry, giving GPS, separator, last. Otherwise the
		/// menu is built but never attached.
		/// </summary>
		public void AddToMenu(PPLMain pPPLMain, ToolStrip pToolStrip)
		{
			cPPLMain = pPPLMain;

			// Menu stuff
			cGPSButton = new ToolStripMenuItem("GPS");
			int i = 0;
			if (pToolStrip.Items[i] is ToolStripDropDownButton)
			{
				ToolStripDropDownButton tsb = pToolStrip.Items[i] as ToolStripDropDownButton;
				tsb.DropDownItems.Insert(tsb.DropDownItems.Count - 1, cGPSButton);
				tsb.DropDownItems.Insert(tsb.DropDownItems.Count - 1, new ToolStripSeparator());
				tsb.DropDownOpened += new EventHandler(tsb_DropDownOpened);
			}

			// Instantiate and initialize the NMEA parser
			cParser = new GPS.NMEAparser();
			cParser.GPGGAreceived += new GPS.NMEAparser.GPGGAreceivedEvent(cParser_GPGGAreceived);

			cStart = new ToolStripMenuItem("Start GPS");
			cStop = new ToolStripMenuItem("Stop GPS");
			cStatus = new ToolStripMenuItem("Status");
			cSelectPort = new ToolStripMenuItem("Port");
			cSelectBaud = new ToolStripMenuItem("Baud");

			// Make the drop down arrows appear
			cGPSButton.DropDownItems.Add(cStart);
			cGPSButton.DropDownItems.Add(cStop);
			cGPSButton.DropDownItems.Add(cStatus);
			cGPSButton.DropDownItems.Add(cSelectPort);
			cGPSButton.DropDownItems.Add(cSelectBaud);

			cStart.Click += new System.EventHandler(cStart_Click);
			cStop.Click += new System.EventHandler(cStop_Click);
			cStatus.Click += new System.EventHandler(cStatus_Click);
			cSelectPort.Click += new System.EventHandler(cSelectPort_Click);
			cSelectBaud.Click += new System.EventHandler(cSelectBaud_Click);

			cPPLMain.GeoLocationProvider += new PPLMain.GeoLocationEventHandler(cPPLMain_GeoLocationProvider);

			// This is the Windows Forms timer, so Tick runs on the UI thread. It keeps ticking
			// after Stop, draining whatever is still queued.
			cTimer = new Timer();
			cTimer.Tick += new EventHandler(cTimer_Tick);
			cTimer.Interval = 2000;
			cTimer.Enabled = true;
			cTimer.Start();
		}

        /// <summary>
        /// The last signed position from a GGA. Stop clears only cValid, so these values remain.
        /// </summary>
        double cLatitude;
        double cLongitude;
        double cElevation;
        /// <summary>
        /// A GGA marks the position valid only when its fix quality is non-zero.
        /// </summary>
        void cParser_GPGGAreceived(double pLatitude, double pLongitude, double pElevation, int pHours, int pMinutes, int Seconds, GPS.NMEAparser.ERROR_MODE pErrorMode, double pDOP, double pError, int pQuality)
        {
			
			cValid = pQuality != 0;
			cLatitude = pLatitude;
            cLongitude = pLongitude;
            cElevation = pElevation;
        }

		public PPLClearance.ClearanceSagProvider GetClearanceSagProvider(PPLMain pMain)
		{
			return null; // Doesn't provide any sag levels 
		}

		void tsb_DropDownOpened(object sender, EventArgs e)
		{
			// Port, Baud and Start are enabled only while no port is open, and Stop only while one
			// is. Settings are read at Start, so a change takes effect after a stop and restart.
			cSelectBaud.Enabled = cSelectPort.Enabled = cStart.Enabled = cSerialPort == null;
			cStop.Enabled = !cStart.Enabled;
		}

		void cStart_Click(object sender, EventArgs e)
		{
			if (cSerialPort != null)
			{
				PPLMessageBox.Show("Already running.");
				return;
			}
			string sKeyname = PPLMain.cRegistryBase + "GPS";
			RegistryKey key = Registry.CurrentUser.OpenSubKey(sKeyname);
			// The key is created only by choosing Port or Baud, so it is missing until one of them
			// has been used.
			if (key == null)
			{
				PPLMessageBox.Show("Select GPS Com port.");
				return;
			}  
			
			// A missing value falls back to com1 or 4800, so choosing only a baud still starts on
			// com1.
			string port = key.GetValue("Port", "com1").ToString();
			int baud = Convert.ToInt32(key.GetValue("Baud", "4800").ToString());

			cSerialPort = new SerialPort();
			cSerialPort.DataReceived += new SerialDataReceivedEventHandler(port_DataReceived);

			cSerialPort.PortName = port;
			cSerialPort.Parity = Parity.None;
			cSerialPort.BaudRate = baud;
			cSerialPort.StopBits = StopBits.One;
			cSerialPort.DataBits = 8;
			try
			{
				cSerialPort.Open();
			}
			catch (Exception ex)
			{
				// Disposed and cleared so that a later Start can try again.
				cSerialPort.Dispose();
				cSerialPort = null;
				PPLMessageBox.Show("Unable to open " + port + ": " + ex.Message);
				return;
			}

			// The GPS is not valid until we get info back from it
			cValid = false;
		}

		/// <summary>
		/// Runs on the thread the serial port raises its events on, not the UI thread. It only
		/// enqueues characters and leaves parsing to the timer.
		/// </summary>
		void port_DataReceived(object sender, SerialDataReceivedEventArgs e)
		{
			SerialPort port = (SerialPort)sender;
			string s = port.ReadExisting();

            foreach (char c in s)
            {
                cBuffer.Enqueue(c);
            }
		}

        ConcurrentQueue<char> cBuffer = new ConcurrentQueue<char>();
        StringBuilder cNMEA = new StringBuilder();
        /// <summary>
        /// Characters build up in cNMEA across ticks until a carriage return arrives, so a sentence
        /// split between reads is still assembled whole. Trim drops the '\r' and the '\n' that CRLF
        /// endings leave at the start of the next line. The parse result is ignored.
        /// </summary>
        void cTimer_Tick(object sender, EventArgs e)
        {
            char c;
            while (cBuffer.TryDequeue(out c))
            {
                cNMEA.Append(c);
                if (c == '\r')
                {
                    this.cParser.ParseSentence(cNMEA.ToString().Trim());
                    cNMEA.Clear();
                }
            }
        }

        void cStop_Click(object sender, EventArgs e)
		{
			if (cSerialPort == null)
			{
				PPLMessageBox.Show("Not running.");
				return;
			}
			else
			{
				if (cSerialPort != null)
				{
					cValid = false;
					try
					{
						cSerialPort.Close();
					}
					catch
					{
						// A random exception was getting thrown otherwise
					}
					cSerialPort = null;
				}
			}
		}

		void cStatus_Click(object sender, EventArgs e)
		{
			string port = " ";
			if (cSerialPort != null)
			{
				port += "on port ";
				port += cSerialPort.PortName.ToString();
			}
			PPLMessageBox.Show("GPS Valid = " + cValid.ToString() + port);
		}

		void cSelectPort_Click(object sender, EventArgs e)
		{
			string[] ports = System.IO.Ports.SerialPort.GetPortNames();
			PPLPopupMenu ppm = new PPLPopupMenu();
			// Menu ids start at 100 so that 0 can mean Cancel, and id 100 + n maps back to
			// ports[n]. With COM3 and COM4 listed, choosing 101 saves COM4.
			int i = 100;
			foreach (string s in ports)
			{
				ppm.AppendString(i, s);
				i++;
			}
			ppm.AppendSeparator();
			ppm.AppendString(0, "&Cancel");
			int rsp = ppm.TrackPopupMenu(Cursor.Position, cPPLMain);
			ppm.DestroyMenu();
			if (rsp == 0)
			{
				return;
			}
			// Only Port is written, so a saved Baud is kept.
			string port = ports[rsp - 100];
			string sKeyname = PPLMain.cRegistryBase + "GPS";
			RegistryKey rk = Registry.CurrentUser.CreateSubKey(sKeyname);
			rk.SetValue("Port", port);
		}

		void cSelectBaud_Click(object sender, EventArgs e)
		{
			List<string> bauds = new List<string>();
			bauds.Add("4800");
			bauds.Add("9600");
			bauds.Add("19200");
			bauds.Add("38400");
			bauds.Add("57600");
			PPLPopupMenu ppm = new PPLPopupMenu();
			int i = 100;
			foreach (string s in bauds)
			{
				ppm.AppendString(i, s);
				i++;
			}
			ppm.AppendSeparator();
			ppm.AppendString(0, "&Cancel");
			int rsp = ppm.TrackPopupMenu(Cursor.Position, cPPLMain);
			ppm.DestroyMenu();
			if (rsp == 0)
			{
				return;
			}
			// The baud is stored as a string, which Start turns back into a number with
			// Convert.ToInt32.
			string baud = bauds[rsp - 100];
			string sKeyname = PPLMain.cRegistryBase + "GPS";
			RegistryKey rk = Registry.CurrentUser.CreateSubKey(sKeyname);
			rk.SetValue("Baud", baud);
		}

		/// <summary>
		/// Position is supplied only for GEO_LOCATION_START. The host is told to use it only after
		/// a GGA with a fix has parsed since the last start.
		/// </summary>
		void cPPLMain_GeoLocationProvider(PPLMain.GEO_LOCATION_MODE pMode, LandbaseCoordinate pGeoLocation, out bool pUseGeoLocation, ref bool pEnabled, ref string pButtonText)
		{
			// The out parameter must be assigned on every path, hence the else branch.
			if (pMode == PPLMain.GEO_LOCATION_MODE.GEO_LOCATION_START)
			{
                pGeoLocation.Latitude = cLatitude;
                pGeoLocation.Longitude = cLongitude;
                pGeoLocation.Elevation = cElevation;
                pUseGeoLocation = cValid;
			}
			else
				pUseGeoLocation = false;
		}

		private ToolStripMenuItem cGPSButton;
		private ToolStripMenuItem cStart, cStop, cStatus, cSelectPort, cSelectBaud;

		private GPS.NMEAparser cParser;
		private Timer cTimer;
	}
}
