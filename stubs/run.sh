#!/bin/bash
# Starts dXBMC under Mono from its build output (src/bin/Debug/net48); arguments pass through,
# and any argument starts the unattended build.
# Mono takes the program's Windows paths as single file names, so the package folders are made
# under those names here; Debian's svn stands in the SVN folder, and the Visual Studio and WinRAR
# stand-ins beside this script are registered where getVsNetLocation and getWRlocation look.
# fonts.conf gives the form the font sizes it is laid out for.
set -e
stubs=$(cd "$(dirname "$0")" && pwd)
cd "$stubs/../src/bin/Debug/net48"
for d in "Post Build Extras" "Pre Build Extras" "Program Files\\Docs" "Program Files\\SVN"; do
    mkdir -p "Data Folder\\$d"
done
ln -sf "$(command -v svn)" "Data Folder\\Program Files\\SVN\\svn"
export MONO_REGISTRY_PATH="$PWD/registry"
export FONTCONFIG_FILE="$stubs/fonts.conf"
key() {
    mkdir -p "$MONO_REGISTRY_PATH/LocalMachine/$1"
    printf '<values>\n<value name="%s" type="string">%s</value>\n</values>\n' "$2" "$3" > "$MONO_REGISTRY_PATH/LocalMachine/$1/values.xml"
}
key "software/microsoft/visualstudio/7.1" InstallDir "$stubs/VisualStudio/"
key "software/microsoft/windows/currentversion/app paths/winrar.exe" Path "$stubs/WinRAR"
if [ -z "$DISPLAY" ]; then
    exec xvfb-run -a mono dXBMC.exe "$@"
fi
exec mono dXBMC.exe "$@"
