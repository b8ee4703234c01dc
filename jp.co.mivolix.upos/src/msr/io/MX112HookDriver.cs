/*
 * Concrete MSR hook driver that adds no members; all its behaviour comes from
 * AbstractMSRHookDriver and the keyboard hook base.
 */
using System.Diagnostics.CodeAnalysis;
using System.Security;
using Microsoft.PointOfService;
using jp.co.mivolix.pos.comm;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.util;
using jp.co.mivolix.upos.msr;
using jp.co.mivolix.upos.msr.decode;

namespace jp.co.mivolix.upos.msr.io
{
    public class MX112HookDriver : AbstractMSRHookDriver
    {
    }
}
