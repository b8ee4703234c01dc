// Written from its callers (m30_Initialization): the automatic status bits the Mobile1 models map their conditions
// to. Each value comes from its name alone; they are the literals core v1_12_0002's T88II_Initialization sets at the
// same places.
namespace jp.co.mivolix.upos.Mobile1.pntr.prop
{
	/// <summary>
	/// Constants of the Mobile1 printer services.
	/// </summary>
	public class Mobile1CommonConst
	{
		/// <summary>Automatic status bit 0x08000000 (offline)</summary>
		public const int BIT0x08000000 = 0x08000000;
		/// <summary>Automatic status bit 0x20000000 (cover open)</summary>
		public const int BIT0x20000000 = 0x20000000;
		/// <summary>Automatic status bit 0x40000000 (paper feed button)</summary>
		public const int BIT0x40000000 = 0x40000000;
		/// <summary>Automatic status bit 0x00080000 (autocutter error)</summary>
		public const int BIT0x00080000 = 0x00080000;
		/// <summary>Automatic status bit 0x00200000 (unrecoverable error)</summary>
		public const int BIT0x00200000 = 0x00200000;
		/// <summary>Automatic status bit 0x00400000 (automatically recoverable error)</summary>
		public const int BIT0x00400000 = 0x00400000;
		/// <summary>Automatic status bit 0x00000200 (receipt near end)</summary>
		public const int BIT0x00000200 = 0x00000200;
		/// <summary>Automatic status bit 0x00000800 (receipt end)</summary>
		public const int BIT0x00000800 = 0x00000800;
	}
}
