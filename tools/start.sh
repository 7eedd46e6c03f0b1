#!/usr/bin/env bash
# Builds and starts the game. With no sound card (no /dev/snd), OpenAL is given its null output,
# without which MonoGame cannot load a sound.
set -euo pipefail
cd "$(dirname "$0")/.."
bash tools/setup-content-tools.sh
[ -e /dev/snd ] || export ALSOFT_DRIVERS="${ALSOFT_DRIVERS:-null}"
exec dotnet run --project src/Speed_Tunnel_Android
