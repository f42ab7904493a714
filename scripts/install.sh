#!/usr/bin/env bash
# Installs what the build, the tests and the start commands need: Mono and Xvfb from Debian,
# a 32-bit Mono runtime and libgdiplus unpacked into build/mono32 (never into the repo's sources),
# gcc for 32-bit code, Liberation Sans (the forms' default font as measured on Windows), and the
# servers the download tests talk to (pyftpdlib, Python's http.server).
set -euo pipefail
root=$(cd "$(dirname "$0")/.." && pwd)
out="$root/build/mono32"

case "$(uname -m)" in
  x86_64|i?86) arch=i386 ;;
  aarch64|armv*) arch=armhf ;;
  *) echo "install: no 32-bit Mono is known for $(uname -m)" >&2; exit 1 ;;
esac

need=0
for c in mono xvfb-run gcc resgen sox convert; do command -v "$c" >/dev/null || need=1; done
/usr/bin/python3 -c 'import pyftpdlib' 2>/dev/null || need=1
dpkg --print-foreign-architectures | grep -qx "$arch" || need=1
dpkg -s "libcairo2:$arch" >/dev/null 2>&1 || need=1
dpkg -s fonts-liberation >/dev/null 2>&1 || need=1
[ -x "$out/usr/bin/mono-sgen" ] || need=1
[ "$need" = 0 ] && { echo "install: all present"; exit 0; }

export DEBIAN_FRONTEND=noninteractive
dpkg --add-architecture "$arch"
apt-get update -qq
apt-get install -y -qq --no-install-recommends \
  mono-devel libmono-system-windows-forms4.0-cil libmono-microsoft-visualc10.0-cil \
  ca-certificates-mono xvfb xauth x11-utils xdotool xclip imagemagick sox python3 python3-pyftpdlib fonts-liberation >/dev/null
if [ "$arch" = i386 ]; then gccpkg=gcc-multilib; else gccpkg=gcc-arm-linux-gnueabihf; fi
apt-get install -y -qq --no-install-recommends $gccpkg \
  libc6:$arch libgcc-s1:$arch libglib2.0-0:$arch libcairo2:$arch libpango-1.0-0:$arch \
  libpangocairo-1.0-0:$arch libexif12:$arch libgif7:$arch libjpeg62-turbo:$arch libtiff6:$arch \
  libpng16-16:$arch libx11-6:$arch libfontconfig1:$arch libharfbuzz0b:$arch \
  libgssapi-krb5-2:$arch libstdc++6:$arch zlib1g:$arch >/dev/null

mkdir -p "$out" && tmp=$(mktemp -d) && chmod 755 "$tmp"
(cd "$tmp" && apt-get download -qq "mono-runtime-sgen:$arch" "mono-runtime-common:$arch" "libgdiplus:$arch")
for deb in "$tmp"/*.deb; do dpkg -x "$deb" "$out"; done
rm -rf "$tmp"
if ! "$out/usr/bin/mono-sgen" --version >/dev/null 2>&1; then
  echo "install: this CPU does not run $arch code, or a library is missing:" >&2
  ldd "$out/usr/bin/mono-sgen" | grep 'not found' >&2 || true
  exit 1
fi
echo "install: done"
