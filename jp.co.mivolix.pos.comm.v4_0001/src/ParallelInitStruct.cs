using System;

namespace jp.co.mivolix.pos.comm.v4_0001
{
	/// <summary>
	/// Configuration structure of communication driver for a parallel interface
	/// </summary>
	public class ParallelInitStruct : PortInitStruct
	{

		public ParallelInitStruct() : base()
		{
		}
		/// <summary>
		/// Compare present class object and parameter.
		/// </summary>
		/// <param name="objEquals">Comparison subject</param>
		/// <returns>Comparison result</returns>
		public override bool Equals(object objEquals)
		{
			bool b_Return = false;

			// Equal only to another ParallelInitStruct that the base comparison also accepts. Null
			// or any other type gives false.
			if (objEquals is ParallelInitStruct)
				b_Return = base.Equals(objEquals);

			return b_Return;
		} // end 'Equals'

	}
}
