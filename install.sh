#!/usr/bin/env bash
# Install step: the registry values and the configuration file that POS for .NET and the service
# objects' installer would set on Windows, pointing at the build output out/ (Mono keeps HKLM in
# /etc/mono/registry, so run as root). Run it once after a build; SetupPOS then edits the file.
set -e
root=$(cd "$(dirname "$0")" && pwd)
out="$root/out"
# The ControlAssemblies value name is the one SetupPOS's constants hold.
value=$(sed -n 's/.*REGISTRY_VALUE[^"]*"\([^"]*\)".*/\1/p' "$root/com.mivolix.pos.SetupPOS/src/util/Constants.cs")
config="${POS_CONFIGURATION:-$out/Configuration/Configuration.xml}"
# --trace on|off switches the trace wrappers (out/trace) as SetupPOS's service settings do: the \trace suffix on the
# ControlAssemblies value, and mivolix.tracing on every device of the configuration.
trace=""
[ "$1" = "--trace" ] && trace="$2"
mkdir -p "$(dirname "$config")"
# A first install starts from the seed (the devices of mivolix/, pointed at the printer stand-in on 127.0.0.1).
[ -f "$config" ] || cp "$root/mivolix/Configuration.xml" "$config"
cd /tmp
csharp -e "
var trace = \"$trace\";
foreach (var pos in new[] { @\"SOFTWARE\\POSfor.NET\", @\"SOFTWARE\\Wow6432Node\\POSfor.NET\" }) {
  var k = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(pos);
  k.SetValue(\"Configuration\", \"$config\");
  var c = k.CreateSubKey(\"ControlAssemblies\");
  c.SetValue(\"$value\", \"$out\" + (trace == \"on\" ? @\"\\trace\" : \"\"));
  c.Close(); k.Close();
}
// The folder the trace wrappers write their file to (mivolix.trace.file names a file in it).
var traceFolder = System.IO.Directory.CreateDirectory(System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), \"MIVOLIX/pos/tm/Trace\"));
if (trace != \"\") {
  var d = new System.Xml.XmlDocument { PreserveWhitespace = true };
  d.Load(\"$config\");
  foreach (System.Xml.XmlElement p in d.SelectNodes(\"//Device/Property[@Name='mivolix.tracing']\")) {
    p.SetAttribute(\"Value\", trace == \"on\" ? \"true\" : \"false\");
  }
  d.Save(\"$config\");
}"
echo "registered $out${trace:+ (tracing $trace)}, configuration $config"
