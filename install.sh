#!/usr/bin/env bash
# Install step: the registry values and the configuration file that POS for .NET and the service
# objects' installer would set on Windows, pointing at the build output out/ (Mono keeps HKLM in
# /etc/mono/registry, so run as root). Run it once after a build; SetupPOS then edits the file.
set -e
root=$(cd "$(dirname "$0")" && pwd)
out="$root/out"
# The ControlAssemblies value name is the one SetupPOS's constants hold.
value=$(sed -n 's/.*REGISTRY_VALUE[^"]*"\([^"]*\)".*/\1/p' "$root/013_commivolixposSetupPOS/src/util/Constants.cs")
config="${POS_CONFIGURATION:-$out/Configuration/Configuration.xml}"
mkdir -p "$(dirname "$config")"
# A first install starts from the seed (the devices of mivolix/, pointed at the printer stand-in on 127.0.0.1).
[ -f "$config" ] || cp "$root/mivolix/Configuration.xml" "$config"
cd /tmp
csharp -e "
foreach (var pos in new[] { @\"SOFTWARE\\POSfor.NET\", @\"SOFTWARE\\Wow6432Node\\POSfor.NET\" }) {
  var k = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(pos);
  k.SetValue(\"Configuration\", \"$config\");
  var c = k.CreateSubKey(\"ControlAssemblies\");
  c.SetValue(\"$value\", \"$out\");
  c.Close(); k.Close();
}"
echo "registered $out, configuration $config"
