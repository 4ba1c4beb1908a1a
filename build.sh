#!/usr/bin/env bash
# The suite's one command: installs what is missing, builds every project of NORREFEN.sln,
# then runs what is asked:
#   ./build.sh test     all tests under Mono (Xvfb when there is no display)
#   ./build.sh build    the build alone
#   ./build.sh example [--run]  starts examples/ScreenDesigner (the 011/012 controls)
#   ./build.sh host     starts examples/ModeOneHost, which loads the plug-ins built beside it
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all

install_missing() {
  local need=()
  command -v mono >/dev/null || need+=(mono-complete)
  command -v Xvfb >/dev/null || need+=(xvfb xauth)
  ls /usr/lib/libgdiplus.so* >/dev/null 2>&1 || need+=(libgdiplus)
  /usr/bin/python3 -c 'import pyftpdlib' 2>/dev/null || need+=(python3-pyftpdlib)
  if [ ${#need[@]} -gt 0 ]; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq "${need[@]}" >/dev/null
  fi
}

build() {
  dotnet build NORREFEN.sln -c Debug -nologo -v q -clp:ErrorsOnly
}

# Runs a command under Xvfb when there is no display.
with_display() {
  if [ -n "${DISPLAY:-}" ]; then "$@"; else xvfb-run -a -s "-screen 0 1280x1024x24" "$@"; fi
}

run_tests() {
  local packages runner
  packages=$(dotnet nuget locals global-packages --list | sed 's/^global-packages: //')
  runner="$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
  local status=0
  with_display mono "$runner" bin/Debug/NORREFEN.Tests.dll -parallel none -noappdomain \
    -xml bin/test-results.xml || status=$?
  python3 - bin/test-results.xml <<'PY'
import sys, xml.etree.ElementTree as ET
a = ET.parse(sys.argv[1]).getroot().find("assembly")
total, failed = int(a.get("total", "0")), int(a.get("failed", "0")) + int(a.get("errors", "0"))
skipped = int(a.get("skipped", "0"))
print(f"{total - failed - skipped} passed, {failed} failed" + (f", {skipped} skipped" if skipped else ""))
PY
  return $status
}

install_missing
build
case "${1:-test}" in
  build) ;;
  test) run_tests ;;
  example) shift; cd bin/Debug && with_display mono ScreenDesignerExample.exe "$@" ;;
  host)
    # The Web Portal's URLs (016_WebPortal/app.config) point at these pages on this machine.
    /usr/bin/python3 -m http.server 8016 --bind 127.0.0.1 -d 016_WebPortal/www >/dev/null 2>&1 &
    trap 'kill $! 2>/dev/null' EXIT
    cd bin/Debug && with_display mono ModeOneHost.exe ;;
  *) echo "usage: ./build.sh [test|build|example|host]" >&2; exit 2 ;;
esac
