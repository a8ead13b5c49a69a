#!/usr/bin/env bash
# Runs each test class in its own process (the view, the board stand-in and the host keep static
# state), after `dotnet build BMy42.sln`. Exits non-zero when a test fails.
cd "$(dirname "$0")/bin/Debug/net48" || exit 2
export MONO_IOMAP=all
# A HOME of this run's own: Mono's file dialog opens in the folder that ~/.mono/mwf_config names
# from an earlier run, and where that folder is gone it waits on a message box.
home=$(mktemp -d) || exit 2
trap 'rm -rf "$home"' EXIT
export HOME="$home"
passed=0; failed=0
for class in $(grep -ho "public class [A-Za-z]*Tests\b" ../../../*.cs | awk '{print $3}' | sort); do
  out=$(xvfb-run -a mono xunit.console.exe BMy42.Tests.dll -parallel none -class "BMy42.Tests.$class" 2>&1)
  echo "$out" | grep -E "\[FAIL\]|^\s+(Assert|Expected|Actual|System\.)|Total:"
  total=$(echo "$out" | sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\).*/\1 \2 \3/p')
  set -- ${total:-0 1 0}
  failed=$((failed + $2 + $3)); passed=$((passed + $1 - $3))
done
echo "$passed passed, $failed failed"
[ "$failed" -eq 0 ] && [ "$passed" -gt 0 ]
