namespace jp.co.mivolix.upos.core.v1_11_0002.pntr
{
	/// <summary>
	/// The printer service's pieces (.cs to .9) are not brought in yet (README): they name fields, constants
	/// and members that no piece holds. Until they come in, this piece alone keeps the type, so that the
	/// command, image and output interfaces that name it (and the drawer and display that use those) build.
	/// It goes when the pieces come in.
	/// </summary>
	public abstract partial class CommonPrinterService
	{
		// Copied from CommonPrinterService.9.cs (not brought in yet), which ImageInterfaces names.
		public enum ImageDataType
		{
			///<param name="">Image file</param>
			FileName,

			///<param name="">Image object</param>
			BitmapObject
		}
	}
}
