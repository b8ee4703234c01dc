using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using setuppos.constants;

// General Information about an assembly is controlled through the following 
// set of attributes. Change these attribute values to modify the information
// associated with an assembly.


[assembly: AssemblyTitle("com.mivolix.pos.SetupPOS.dynamic.framework")]
[assembly: AssemblyDescription("setuppos by MIVOLIX")]
[assembly: AssemblyCopyright("")]

[assembly: AssemblyProduct(SetupPOSConst.ASSEMBLY_TITLE_VERSION)]

[assembly: AssemblyInformationalVersion(SetupPOSConst.ASSEMBLY_TITLE_VERSION)]

//Following attribute is only relevant for Unmanaged components.
[assembly: ComVisible(false)]
[assembly: InternalsVisibleTo("SetupPOS.Tests")]

[assembly: AssemblyVersion(SetupPOSConst.ASSEMBLY_VERSION)]
[assembly: AssemblyFileVersion(SetupPOSConst.ASSEMBLY_VERSION+"."+com.mivolix.pos.SetupPOS.@dynamic.util.BuildDefine.BUILD_NO)]
