#!/usr/bin/env bash
# Stand-in for the PlayStation Mobile launcher: maps the app's package to /Application (the game's build
# output) and its save folder to /Documents (Documents/ of the checkout), as the device does, then starts
# the game. With --links it only makes the two links.
set -e
root=$(cd "$(dirname "$0")/.." && pwd)
app="$root/002_test/bin/Debug/net10.0"
mkdir -p "$root/Documents"
ln -sfn "$app" /Application
ln -sfn "$root/Documents" /Documents
[ "${1:-}" = --links ] && exit 0
exec dotnet "$app/test.dll" "$@"
