#!/usr/bin/env bash
# Makes the MonoGame content tool (dotnet-mgcb 3.8.3) work on Debian, aarch64 or x86_64.
# The tool is installed into .mgcb/ (git-ignored; the build's MGCBToolDirectory), so these
# fixes stay out of ~/.nuget:
#  - Debian packages that the content importers load (textures, fonts, audio, models);
#  - mgcb-ffmpeg / mgcb-ffprobe, which NuGet does not serve: links to Debian's ffmpeg;
#  - the tool's own libassimp.so (too new a glibc on arm64): replaced by a link to Debian's.
set -euo pipefail
cd "$(dirname "$0")/.."

pkgs="libfreeimage-dev libfreetype-dev fonts-dejavu-core ffmpeg libassimp5"
if ! dpkg -s $pkgs >/dev/null 2>&1; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $pkgs
fi

[ -x .mgcb/mgcb ] || dotnet tool install dotnet-mgcb --version 3.8.3 --tool-path .mgcb
any=.mgcb/.store/dotnet-mgcb/3.8.3/dotnet-mgcb/3.8.3/tools/net8.0/any

mkdir -p "$any/linux"
ln -sf /usr/bin/ffmpeg "$any/linux/mgcb-ffmpeg"
ln -sf /usr/bin/ffprobe "$any/linux/mgcb-ffprobe"

case "$(uname -m)" in
    aarch64) rid=linux-arm64 ;;
    x86_64) rid=linux-x64 ;;
    *) echo "unsupported machine $(uname -m)" >&2; exit 1 ;;
esac
ln -sf "$(ls /usr/lib/*-linux-gnu/libassimp.so.5 | head -n 1)" "$any/runtimes/$rid/native/libassimp.so"
