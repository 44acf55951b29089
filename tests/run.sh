#!/usr/bin/env bash
# Builds the program, its library and the tests, then runs the tests under Mono and Xvfb.
# Prints a closing line "N passed, N failed"; exits non-zero when anything fails.
set -u
cd "$(dirname "$0")/.."
dotnet build ERG.slnx -nologo -v quiet || exit 1
packages=$(dotnet nuget locals global-packages --list | sed 's/^[^:]*: *//')
log=$(mktemp)
# The screens are laid out for the device's 131 dpi (their AutoScaleDimensions); Mono takes the
# display's dpi from the X resource Xft.dpi.
MONO_IOMAP=all xvfb-run -a -s "-screen 0 640x480x24 -noreset" sh -c 'echo "Xft.dpi: 131" | xrdb -merge && mono "$0" "$1" -noshadow -noappdomain -parallel none' \
	"$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" tests/bin/Debug/net48/Tests.dll 2>&1 | tee "$log"
summary=$(grep -Eo 'Total: [0-9]+, Errors: [0-9]+, Failed: [0-9]+' "$log" | tail -1)
total=$(echo "$summary" | sed -E 's/Total: ([0-9]+).*/\1/')
errors=$(echo "$summary" | sed -E 's/.*Errors: ([0-9]+).*/\1/')
failed=$(echo "$summary" | sed -E 's/.*Failed: ([0-9]+)/\1/')
rm -f "$log"
if [ -z "$summary" ]; then
	echo "0 passed, 1 failed"
	exit 1
fi
failed=$((failed + errors))
echo "$((total - failed)) passed, $failed failed"
[ "$failed" -eq 0 ] && [ "$total" -gt 0 ]
