// Written for core v1_12_0002 from its callers: the DirectIO commands of DMD500Service (numbers as core v1_14_0001T1's DMD500Service handles them).
namespace jp.co.mivolix.upos.core.v1_12_0002.disp
{
	public enum DirectIOCommand
	{
		DIO_COMMAND_GW_CREATE = 101,
		DIO_COMMAND_GW_SET_LINE_SPACE = 102,
		DIO_COMMAND_GW_SET_FONT = 103,
		DIO_COMMAND_GW_GET_MODE = 104,
		DIO_COMMAND_GW_STYLE = 105
	}
}
