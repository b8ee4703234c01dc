/*
 * Holds the key names for turning tracing on, for the trace file name and for its maximum size,
 * plus the 1.14.0 version numbers. The class is abstract with a protected constructor, so it only
 * carries constants.
 */
namespace jp.co.mivolix.upos.trace {
	public abstract class TraceConst {
		protected TraceConst() {
		}

		/// <summary> フラクチャートレースの有効無効を設定するキー名 </summary>
		public const string TRACE_KEY_ENABLE   = "mivolix.tracing";

		/// <summary> フラクチャートレースの出力ファイル名キー名 </summary>
		public const string TRACE_KEY_FILE_NAME = "mivolix.trace.file";

		/// <summary> フラクチャートレースの出力ファイルサイズ </summary>
		public const string TRACE_KEY_FILE_SIZE = "mivolix.trace.max.size";

		public const int TRACE_OPOS_NET_MAJOR_VERSION = 1;

		public const int TRACE_OPOS_NET_MINOR_VERSION = 14;

		public const int TRACE_OPOS_NET_MICRO_VERSION = 0;
	}
}
