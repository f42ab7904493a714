#!/usr/bin/env bash
# Puts the test book (tests/data/Books) and the test ad set (tests/data/Ads) into a workspace
# (default ~/AudioPod), the audio parts made as tones by sox, the pictures by ImageMagick.
set -euo pipefail
root=$(cd "$(dirname "$0")/.." && pwd)
workspace=${1:-$HOME/AudioPod}
for book in "$root"/tests/data/Books/*/; do
  target="$workspace/Books/$(basename "$book")"
  mkdir -p "$target"
  cp -r "$book". "$target/"
  n=0
  for part in $(grep -o '<SOURCE>[^<]*</SOURCE>' "$book/Profile.xml" | sed 's/<[^>]*>//g'); do
    n=$((n + 1))
    sox -n -r 8000 -c 1 -b 16 "$target/$part" synth 4 sine $((300 + 100 * n)) vol 0.2
  done
  convert -size 120x160 gradient:steelblue-navy "$target/cover.png"
  n=0
  for illustration in $(grep -o '<ILLUSTRATION>' "$book/Profile.xml"); do
    n=$((n + 1))
    convert -seed $n -size 200x150 "plasma:seagreen-khaki" "$target/illustration$n.png"
  done
done
mkdir -p "$workspace/Ads/local"
cp "$root/tests/data/Ads/ads.xml" "$workspace/Ads/"
convert -size 240x40 gradient:gold-orange "$workspace/Ads/local/ad1.png"
echo "test book in $workspace/Books, test advert in $workspace/Ads"
