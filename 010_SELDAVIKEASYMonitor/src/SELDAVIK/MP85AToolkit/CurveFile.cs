/*
 * Builds and parses curve result file names, and reads a curve file into header fields and three
 * parallel sample lists. ComposeFileName and ParseFileName are static and work only on names;
 * ParseFileName reads back the fixed-width fields that ComposeFileName writes. Open passes the
 * file to Interprete, which resets every header field, fills the fields from key lines and then
 * reads the sample rows after the [DATA] marker. The properties expose the values from the last
 * file read.
 */
using System;
using System.IO;
using System.Net;
using System.Collections.Generic;

namespace SELDAVIK.MP85AToolkit
{

	public class CurveFile
	{
		private const string FORMAT_PROCESSID					= "000000";
		private const string FORMAT_DEVICEID					= "000";
		private const string FORMAT_PARAMETERSETNUMBER			= "00";

		/// <summary>
		/// Parallel lists: the entries at one index in mX, mY and mt come from the same sample row,
		/// because Interprete adds to all three together.
		/// </summary>
		private List<float> mX = new List<float>();
		private List<float> mY = new List<float>();
		private List<float> mt = new List<float>();

        private string mFileName;
        private uint mParametersetNumber;
        private string mParametersetName;
        private string mFileVersion;
        private string mFileType;
        private string mWorkpieceID;
        private string mProcDateTime;
        private uint mProcessID;
        private IPAddress mIPAddress;

        #region NEW IN Package 2.01

		/// <summary>
		///  Komponiert ein C85-Dateinamen basierend auf Parametern
		/// </summary>		
		public static string ComposeFileName(	uint DeviceID, 						// Gerätenummer (mit Leading-Nullen); 0 falls nicht verfügbar
												string WorkpieceID, 				// Workpiece-Id; "" falls nicht verfügbar
												uint ParametersetNumber, 			// Parameterset-Nr. (mit Leading-Nullen)
												uint ProcessID, 					// Processnummer (mit Leading-Nullen)
                                                Process.enState ProcessState)	    // Prozeßzustand
		{
			string sName;

			// A non-empty workpiece id is followed by the "__" separator that ParseFileName
			// searches for, so "WP1" gives "WP1__".
			if(WorkpieceID.Length  > 0)
				sName = WorkpieceID + "__";
			else
                sName = "";

            // The parameter set is padded to 2 digits, the process number to 6 and the device id
            // to 3 after a '_'. A device id of 0 means none, so no '_' part is written. For
            // example, device 7, set 1 and process 123 give "01000123_007". The parser reads
            // exactly 2 and 6 digits, so a name reads back correctly only while the set is below
            // 100 and the process number is below 1000000.
            if (DeviceID != 0)
                sName = sName + ParametersetNumber.ToString(FORMAT_PARAMETERSETNUMBER) + ProcessID.ToString(FORMAT_PROCESSID) + "_" + DeviceID.ToString(FORMAT_DEVICEID);
            else
                sName = sName + ParametersetNumber.ToString(FORMAT_PARAMETERSETNUMBER) + ProcessID.ToString(FORMAT_PROCESSID);

			// The curve data state gives the ".D85" extension; every other state gives ".C85".
			if((ProcessState & Process.enState.CurveData) != 0)
				sName += ".D85";
			else
				sName += ".C85";

			return sName;
		}


        /// <summary>
		///  Parsed einen Dateinamen und liefert ID, Parmeterset-Nummer und Processnummer
		/// </summary>
		public static int ParseFileName(	string Name,					// [in] Dateiname; Pfad optional
											out uint DeviceID,				// [out] Gerätenummer oder 0 falls nicht vorhanden
											out string WorkpieceID,			// [out] Workpiece-Id; "" falls nicht vorhanden;
											out uint ParametersetNumber,	// [out] Parameterset-Nr. oder 0 falls nicht vorhanden
											out uint ProcessID)				// [out] Process-Nr. oder 0 falls nicht vorhanden
		{
			const string sSEPARATOR = "__";

			char[] sFS = {'\\'};
			char[] sUS = {'_'};

			string[] sTKs;
			string sKern;
			int iPos;
			int ret;

			// Any exception in the steps below, such as a name that is too short or holds
			// non-numeric text, goes to the catch. The catch zeroes all outputs and returns -1; a
			// return of 0 means success.
			try
			{
                // Pfadanteil eliminieren
				sTKs = Name.Split(sFS);
				// Only the backslash counts as a path separator, so the last token is the bare
				// file name.
				sKern = sTKs[sTKs.Length -1];

                // falls Workpiece-Id dabei ist, eliminieren
				iPos = sKern.IndexOf(sSEPARATOR);
				// The first "__" splits off the workpiece id, so "WP1__01000123_007.C85" gives
				// "WP1" and leaves "01000123_007.C85".
				if(iPos >= 0) 
				{
					WorkpieceID = sKern.Substring(0, iPos);
					sKern = sKern.Substring(iPos + sSEPARATOR.Length);
					
				}
                else
                {
				    WorkpieceID = "";
                }

                // Parameterset und Processnummer extrahieren
				sTKs = sKern.Split(sUS);
				// In the first '_' token, the first two characters are the parameter set and the
				// next six are the process number, so "01000123" gives 1 and 123. A second token
				// holds the device number up to the '.', so "007.C85" gives 7. Without a device
				// part the extension follows these eight characters and does not disturb them.
				ParametersetNumber = uint.Parse(sTKs[0].Substring(0, 2));	
				ProcessID = uint.Parse(sTKs[0].Substring(2, 6));

                // falls Device-Nummer dabei ist, extrahieren
				if(sTKs.Length > 1) 
					DeviceID = uint.Parse(sTKs[1].Substring(0, sTKs[1].IndexOf('.')));
				else 
					DeviceID = 0;

				ret = 0;
			}
            catch (Exception)
			{
				WorkpieceID = "";
				ParametersetNumber = 0;
				ProcessID = 0;
				DeviceID = 0;

				ret = -1;
			}

			return ret;
		}

		#endregion

        public IPAddress IPAddress
        {
            get { return mIPAddress; }
        }

		/// <summary>
		/// X-Werte des Kurvenformates (Eigentlich die Weg-Achse)
		/// </summary>
		public float[] X 
		{
			// Each call returns a new array copied from the list, so callers cannot change the
			// stored samples. The values come from the first column of each data row.
			get {float[] f = this.mX.ToArray(); return f;}
		}


		public float[] Y 
		{
			get {float[] f = this.mY.ToArray(); return f;}
		}

		
		public float[] t 
		{
			get {float[] f = this.mt.ToArray(); return f;}
		}

	    public uint ParameterSetNumber
		{
			get {return this.mParametersetNumber;}
		}

		public string ParameterSetName
		{
			get {return this.mParametersetName;}
		}

		/// <summary>
		///  Prozeß Nr.
		/// </summary>
		public uint ProcessID
		{
			get {return this.mProcessID;}
		}

		/// <summary>
		///  Werksstück ID
		/// </summary>
		public string WorkpieceID
		{
			get {return this.mWorkpieceID;}
		}
		
		public string ProcessDateTime
		{
			get {return this.mProcDateTime;}
		}
		
		public string FileVersion
		{
			get {return this.mFileVersion;}
		}

		/// <summary>
		/// Any exception, including one for a missing file or a malformed line, clears only the
		/// three sample lists. Header fields keep the values that were set before the failure.
		/// </summary>
		public void Open(string FileName)
		{
			
			try
			{
				using (StreamReader mStreamReader = new StreamReader(FileName))
				{
					this.Interprete(mStreamReader);
				}
							
			}
			catch
			{
				this.mX.Clear();
				this.mY.Clear();
				this.mt.Clear();
			}

		}

		private void Interprete(StreamReader Reader)
		{
			const char csSEPARATOR = ';';

			string sLine;
			char[] seps = new char[1];
			string[] tks;
			float x, y, t;

            String sValue;
            seps[0] = csSEPARATOR;

			// All header fields are reset first so that values from an earlier file never survive.
			// A key that this file lacks stays null or 0, and the date/time stays empty.
			this.mX.Clear();
			this.mY.Clear();
			this.mt.Clear();
            this.mFileType = null;
            this.mParametersetNumber = 0;
            this.mParametersetName = null;
            this.mFileName = null;
            this.mFileVersion = null;
            this.mProcessID = 0;
            this.mWorkpieceID = null;
            this.mIPAddress = null;
            this.mProcDateTime = "";

            // Each header line is tested against the keys in this order, and the first match wins.
            // A key may appear anywhere in the line, and the stored value is the text after the
            // first ';'. A parse failure in a numeric or address field throws out to Open.
            while (!Reader.EndOfStream)
			{
				sLine = Reader.ReadLine();
				if(sLine == @"[TYPE]")
				{
					// The line after the [TYPE] marker is the file type itself.
					this.mFileType = Reader.ReadLine();					
				}
                else if (sLine.IndexOf("Parameter Set;") != -1)
                {
                    sValue = sLine.Substring(sLine.IndexOf(csSEPARATOR) + 1);
                    this.mParametersetNumber = uint.Parse(sValue);
                }
                else if (sLine.IndexOf("Parameter Set Name;") != -1)
                {
                    this.mParametersetName = sLine.Substring(sLine.IndexOf(csSEPARATOR) + 1);
                }
                else if (sLine.IndexOf("Date/Time of Process Start") != -1)
                {
                    this.mProcDateTime = sLine.Substring(sLine.IndexOf(csSEPARATOR) + 1);
                }
                else if (sLine.IndexOf("File Name;") != -1)
                {
                    this.mFileName = sLine.Substring(sLine.IndexOf(csSEPARATOR) + 1);
                }
                else if (sLine.IndexOf("Version;") != -1)
                {
                    this.mFileVersion = sLine.Substring(sLine.IndexOf(csSEPARATOR) + 1);
                }
                else if (sLine.IndexOf("Process Nr.;") != -1)
                {
                    sValue = sLine.Substring(sLine.IndexOf(csSEPARATOR) + 1);
                    this.mProcessID = uint.Parse(sValue);
                }
                else if (sLine.IndexOf("Workpiece Id;") != -1)
                {
                    this.mWorkpieceID = sLine.Substring(sLine.IndexOf(csSEPARATOR) + 1);
                }
                else if (sLine.IndexOf("TCP/IP Address;") != -1)
                {
                    this.mIPAddress = IPAddress.Parse(sLine.Substring(sLine.IndexOf(csSEPARATOR) + 1));
                }
				else if(sLine == @"[DATA]")
				{
					// After [DATA], every remaining line is a sample row of the form "x;y;t". The
					// first three fields are parsed with the en-US format, so "1.5;20.25;0.01"
					// gives x = 1.5. A row with fewer fields or a malformed number throws out to
					// Open.
					while(!Reader.EndOfStream)
					{
						sLine = Reader.ReadLine();												
						tks = sLine.Split(seps);						
						
						x = float.Parse(tks[0], IFP.DecimalPoint);
						y = float.Parse(tks[1], IFP.DecimalPoint);
						t = float.Parse(tks[2], IFP.DecimalPoint);
						
						this.mX.Add(x);
						this.mY.Add(y);
						this.mt.Add(t);
					}

					// Leaves the header loop, because the data section runs to the end of the
					// stream.
					break;
				}
			}

		}

	}



	/// <summary>
	/// Number-Format per .Net International Framework
	/// </summary>
	public static class IFP
	{
		/// <summary>
		/// This is the en-US number format without user overrides, so '.' is always the decimal
		/// separator, whatever the device's regional settings are.
		/// </summary>
		public static global::System.Globalization.NumberFormatInfo DecimalPoint = new global::System.Globalization.CultureInfo("en-US",false).NumberFormat;
	}
}
