namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.init
{

/// <summary>
/// Printer response data constant definition class.
/// </summary>
/// <since>1.8</since>
public class PrinterResponseConst
{
    /// <summary>
    /// Value that corresponds to the printer response data.
    /// </summary>
    public const int PTR_INPUT_RES_ASB = 0x01;
    /// <summary>
    /// Value that corresponds to the printer response data.
    /// </summary>
    public const int PTR_INPUT_RES_EXTASB = 0x02;
    /// <summary>
    /// Value that corresponds to the printer response data.
    /// </summary>
    public const int PTR_INPUT_RES_INKASB = 0x03;
    /// <summary>
    /// Value that corresponds to the printer response data.
    /// </summary>
    public const int PTR_INPUT_RES_POWER = 0x04;
    /// <summary>
    /// Value that corresponds to the printer response data.
    /// </summary>
    public const int PTR_INPUT_RES_GS = 0x05;
    /// <summary>
    /// Value that corresponds to the printer response data.
    /// </summary>
    public const int PTR_INPUT_RES_3DH_HEAD = 0x06;
    /// <summary>
    /// Value that corresponds to the printer response data.
    /// </summary>
    public const int PTR_INPUT_RES_37H_HEAD = 0x07;
    /// <summary>
    /// Value that corresponds to the printer response data.
    /// </summary>
    public const int PTR_INPUT_RES_5FH_HEAD = 0x08;
    /// <summary>
    /// Value that corresponds to the printer response data.
    /// </summary>
    public const int PTR_INPUT_RES_5BH_HEAD = 0x09;
    /// <summary>
    /// Value that corresponds to the printer response data.
    /// </summary>
    public const int PTR_INPUT_RES_7BH_HEAD = 0x0a;
    /// <summary>
    /// Value that corresponds to the printer response data.
    /// </summary>
    public const int PTR_INPUT_RES_53H_HEAD = 0x0B;
    /// <summary>
    /// Value that corresponds to the printer response data.
    /// </summary>
    public const int PTR_INPUT_RES_BATTERY = 0x0C;
    /// <summary>
    /// Value that corresponds to the printer response data.
    /// </summary>
    public const int PTR_INPUT_RES_DLE_EOT = 0x2000;
    /// <summary>
    /// Value that corresponds to the printer response data.
    /// </summary>
    public const int PTR_INPUT_RES_NO_REQUIRE = -1;
    /// <summary>
    /// Value that corresponds to the printer response data.
    /// </summary>
    public const int PTR_INPUT_RES_NO_RESPONSE = unchecked((int)0x80000000);
}
}
