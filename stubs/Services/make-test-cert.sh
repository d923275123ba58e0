#!/bin/sh
# Makes a test company certificate (PKCS#12, password "test") for signing invoices against the
# EFI stand-in: ./make-test-cert.sh [out-dir]. The files are not committed.
set -e
out="${1:-.}"
mkdir -p "$out"
openssl req -x509 -newkey rsa:2048 -sha256 -days 730 -nodes \
  -subj "/CN=Test firma/O=Test/C=ME/serialNumber=12345678" \
  -keyout "$out/test-cert.key" -out "$out/test-cert.crt" 2>/dev/null
openssl pkcs12 -export -inkey "$out/test-cert.key" -in "$out/test-cert.crt" \
  -passout pass:test -out "$out/test-cert.p12" -certpbe PBE-SHA1-3DES -keypbe PBE-SHA1-3DES -macalg sha1
echo "$out/test-cert.p12"
