namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.nv
{

	using PosControlException = Microsoft.PointOfService.PosControlException;
	using ErrorCode = Microsoft.PointOfService.ErrorCode;
	using CommonConvert = jp.co.mivolix.uposcommon.core.v1_12_0002.util.CommonConvert;

	/// <summary>
	/// <p>Title: CheckNVImage</p>
	/// <p>Description: CheckNVImage class</p>
	/// </summary>
	public class CheckNVImage
	{

		/// <summary>NVImageControl instance of this class</summary>
		protected NVImageControl m_nvControl;

		/// <summary>Gets a command to upload a registered LOGO and a recording code.</summary>
		/// <param name="strLogicalName">logical name</param>
		/// <param name="abyCurrentKeyCode">array containing the recording code in ASCII code</param>
		/// <param name="iLevel">yer of uploading</param>
		/// <returns>command to upload a registered LOGO or recording code</returns>
		public virtual byte[] GetNVImageSetting(string strLogicalName, byte[] abyCurrentKeyCode, int iLevel)
		{

			// The result is always this empty array; the method's effect is only the key code
			// deletions below, and no upload command is built here.
			byte[] abyCommand = new byte[0];
			m_nvControl = NVImage.GetInstance(strLogicalName, iLevel);

			// Acquire device recorded keycode
			int[] aiKeyCode = NVImageControl.ConvertKeyCodeStringToIntArray(new string(CommonConvert.ToCharArray(abyCurrentKeyCode)), false);

			//A comparison of the old keycode
			int iKeyCodeCompareResult = m_nvControl.CompareKeyCode(aiKeyCode, false);

			//Difference
			int[] aiNoMatchKeyCode = m_nvControl.GetFailureKeyCode();

			// A compare result of 1 with no differing codes deletes every registered code through
			// -1; with differences, only those codes are deleted. A result of -1 deletes the codes
			// not held by the printer; any other result deletes nothing.
			if (iKeyCodeCompareResult == 1)
			{
				if (aiNoMatchKeyCode == null || aiNoMatchKeyCode.Length == 0)
				{
					//When there is no difference keycode, deleted
					m_nvControl.DeleteKeyCode(-1);
				}
				else
				{
					for (int i = 0; i < aiNoMatchKeyCode.Length; i++)
					{
						m_nvControl.DeleteKeyCode(aiNoMatchKeyCode[i]);
					}
				}
			}
			else if (iKeyCodeCompareResult == -1)
			{
				//Delete a registered keycode(that is not in the printer side)
				for (int i = 0; i < aiNoMatchKeyCode.Length; i++)
				{
					m_nvControl.DeleteKeyCode(aiNoMatchKeyCode[i]);
				}
			}
			return abyCommand;
		}

		/// <summary>Acquires to upload NV Image the command.</summary>
		/// <param name="aiNoMatchKeyCode">NV image keycode array</param>
		/// <returns>command to upload a registered LOGO or recording code</returns>
		protected virtual byte[] AddNVImage(int[] aiNoMatchKeyCode)
		{
			return m_nvControl.GetNVCommand(aiNoMatchKeyCode);
		}

		/// <summary>Acquires to delete NV Image the command.</summary>
		/// <param name="aiNoMatchKeyCode">delete NV image keycode</param>
		/// <returns>command to deleting a registered LOGO</returns>
		protected virtual byte[] DeleteNVImage(int[] aiNoMatchKeyCode)
		{
			System.IO.MemoryStream baos = new System.IO.MemoryStream();
			// Fixed header written once before each two-byte key code, so n codes yield n times
			// nine bytes.
			byte[] command = new byte[] {29, 40, (byte)'L', 4, 0, 48, (byte)'B'};
			byte[] abyKC = new byte[2];

			for (int i = 0; i < aiNoMatchKeyCode.Length; i++)
			{
				// Each key code is turned into its device form before being appended after its
				// header.
				abyKC = CommonConvert.ToByteArray(NVImageControl.ConvertIntToDeviceKeyCode(aiNoMatchKeyCode[i]));
				try
				{
					byte[] cmd = command;
					baos.Write(cmd, 0, cmd.Length);
					byte[] by = abyKC;
					baos.Write(by, 0, by.Length);
				}
				catch (System.IO.IOException)
				{
				}
			}

			return baos.ToArray();
		}

		/// <summary>Acquires to delete NV Image the command.</summary>
		/// <returns>command to deleting a registered LOGO</returns>
		protected virtual byte[] DeleteAllNVImage()
		{
			// A single fixed command that needs no key code, unlike the per-code delete above.
			return new byte[] {29, 40, (byte)'L', 5, 0, 48, (byte)'A', (byte)'C', (byte)'L', (byte)'R'};
		}

	}

}
