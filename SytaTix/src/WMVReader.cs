using System.Text;
using System;
using System.Runtime.InteropServices;
using WMFSDKWrapper;
using KS.Common;

namespace SytaTix
{
	#region "Class: WMVReader"

	/// <summary>
	/// Class Used to Interface with WMV (one of ASF types).
	/// Encapsulates the Windows Media Format SDK interface
	/// </summary>
	internal class WMVReader
	{
		#region "Member definitions"

		string pLastErrorDescription = "";
		bool bFileOpen = false;

		//' Windows Media SDK interface
		WMFSDKWrapper.IWMMetadataEditor MetadataEditor;

		#endregion

		//''' <summary>
		//''' Default constructor. Initializes interface to the Windows Media Files (SDK)
		//''' </summary>
		public WMVReader()
		{
			WMFSDKFunctions.WMCreateEditor(out this.MetadataEditor);
		}

		/// <summary>
		/// Destructor. Closes file and releases resources
		/// </summary>
		~WMVReader()
		{
			Close();
		}

		#region Properties and Methods

		/// <summary>
		/// Opens a file and writes required members
		/// </summary>
		public void Open(string Filename)
		{
			// Releases any file already open, so one instance can be reused across files.
			Close();

			this.MetadataEditor.Open(Filename);
			bFileOpen = true;
		}

		/// <summary>
		/// Defines if a file is currently open
		/// </summary>
		public bool IsOpen
		{
			get { return bFileOpen; }
		}

		/// <summary>
		/// Closes current media file and releases resources
		/// </summary>
		public void Close()
		{
      if (this.MetadataEditor != null) {
        // Errors are swallowed so Open and the finalizer never fail here, and bFileOpen is always
        // reset.
        try {
          if (bFileOpen) this.MetadataEditor.Close();
        }
        catch (System.Exception) {
          // ' Go ahead onto the finally clause
        } finally {
          bFileOpen = false;
        }
      }
		}

		/// <summary>
		/// Retrieves a field value provided its name
		/// </summary>
		public object GetFieldByName(string attrName)
		{
			pLastErrorDescription = "";

			IWMHeaderInfo3 WMHeader;

			ushort wSt = 0; // ' Will collapse for the SDK
			//' The type of the attribute returned.
			WMT_ATTR_DATATYPE _Type = 0;
			byte[] _Value = null;
			ushort _Length = 0;

			object returnValue = null;

			try
			{
				WMHeader = ((IWMHeaderInfo3)(this.MetadataEditor));


				//' First get Length
				WMHeader.GetAttributeByName(ref wSt, attrName, out _Type, _Value, ref _Length);

				//' Next, Get the value
				_Value = new byte[_Length];
				WMHeader.GetAttributeByName(ref wSt, attrName, out _Type, _Value, ref _Length);

				switch (_Type) {
					case WMT_ATTR_DATATYPE.WMT_TYPE_STRING:
						returnValue = ConvertToString(_Value);

						break;
					case WMT_ATTR_DATATYPE.WMT_TYPE_DWORD:
						// Unsigned values are widened so they fit a signed type, e.g. 4294967295
						// stays positive as Int64.
						returnValue = Convert.ToInt64(BitConverter.ToUInt32(_Value, 0));
						break;
					case WMT_ATTR_DATATYPE.WMT_TYPE_QWORD:
						returnValue = Convert.ToDecimal(BitConverter.ToUInt64(_Value, 0));
						break;
					// Types other than string, DWORD and QWORD give null, while a failed read
					// gives "", so callers can tell the two apart.
					default:
						returnValue = null;
						break;
				}

			} catch (Exception excp) {
				pLastErrorDescription = excp.Message;
				returnValue = "";
			}

			return returnValue;
		}

		private string ConvertToString(byte[] value)
		{
			StringBuilder tmp;
			if (value.Length == 0)
				return "";

			if (value.Length >= 2) {
				// The mark and the terminator are not part of the text.
				if ((byte)value.GetValue(0) == 0xfe & (byte)value.GetValue(1) == 0xff) {
					return Encoding.BigEndianUnicode.GetString(value, 2, value.Length - 2).TrimEnd('\0');
				} else if ((byte)value.GetValue(0) == 0xff & (byte)value.GetValue(1) == 0xfe) {
					return Encoding.Unicode.GetString(value, 2, value.Length - 2).TrimEnd('\0');
				} else {
					tmp = new StringBuilder(value.Length / 2);
					// Stops at Length - 4 so the trailing two-byte terminator is dropped: 10 bytes
					// give 4 chars.
					for (int i = 0; i <= value.Length - 4; i += 2) {
							tmp.Append(BitConverter.ToChar(value, i));
					}
					return tmp.ToString();
				}
			}  else {
				return "";
			}
		}

		//''' <summary>
		//''' Writes the value of a tag. To save the changes the <see cref="Flush"/> method must be invoked
		//''' </summary>
		public bool WriteTag(string attrName, string attrValue)
		{
			ushort _Length = 0;
			pLastErrorDescription = "";

			try
			{
				IWMHeaderInfo3 WMHeader = ((IWMHeaderInfo3)(this.MetadataEditor));

				//' Length of data buffer to allocate
				_Length = (ushort)(((attrValue.Length) + 1) * 2);

				byte[] buffer = new byte[_Length];
				System.Buffer.BlockCopy(attrValue.ToCharArray(), 0, buffer, 0, attrValue.Length * 2);
				buffer[_Length - 2] = 0;
				buffer[_Length - 1] = 0;

				// Only staged in the editor; nothing reaches the file until Flush.
				WMHeader.SetAttribute(0, attrName, WMT_ATTR_DATATYPE.WMT_TYPE_STRING, buffer, _Length);

				return true;
			} catch (Exception excp) {
				pLastErrorDescription = excp.Message;
				return false;
			}
		}

		//''' <summary>
		//''' Flushes writen data to the file. This is required to permanently save changes
		//''' </summary>
		public bool Flush()
		{
			pLastErrorDescription = "";

			try
			{
				this.MetadataEditor.Flush();
				return true;
			} catch (Exception excp) {
				pLastErrorDescription = excp.Message;
				// Unlike WriteTag, a failed save is rethrown after recording the message.
				throw;
			}
		}

		#endregion


	}
	#endregion

}
