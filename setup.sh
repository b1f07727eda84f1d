#!/usr/bin/env bash
# Installs what a fresh Debian machine lacks (run as root), makes the service stand-in's certificate
# and trusts its CA, and starts CUPS with the PDF printer LabelPDF. Safe to run again.
set -euo pipefail
cd "$(dirname "$0")"

need=()
for pkg in mono-complete xvfb openssl ca-certificates cups cups-pdf; do
  dpkg -s "$pkg" >/dev/null 2>&1 || need+=("$pkg")
done
if [ ${#need[@]} -gt 0 ]; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq "${need[@]}" >/dev/null
fi

# HTTPS for the service stand-in: a CA that Mono trusts (update-ca-certificates runs cert-sync) and a
# certificate for DNS name localhost signed by it.
cert=stubs/LabelQueueService/cert
if [ ! -f "$cert/localhost.crt" ]; then
  mkdir -p "$cert"
  openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj "/CN=LabelPrint Test CA $(openssl rand -hex 4)" \
    -addext "basicConstraints=critical,CA:true" -addext "keyUsage=critical,keyCertSign,cRLSign" \
    -keyout "$cert/ca.key" -out "$cert/ca.crt" 2>/dev/null
  openssl req -newkey rsa:2048 -nodes -subj "/CN=localhost" -keyout "$cert/localhost.key" -out "$cert/localhost.csr" 2>/dev/null
  printf 'subjectAltName=DNS:localhost\nbasicConstraints=CA:false\nextendedKeyUsage=serverAuth\n' > "$cert/ext.cnf"
  openssl x509 -req -in "$cert/localhost.csr" -CA "$cert/ca.crt" -CAkey "$cert/ca.key" -CAcreateserial \
    -days 3650 -extfile "$cert/ext.cnf" -out "$cert/localhost.crt" 2>/dev/null
fi
trusted=/usr/local/share/ca-certificates/labelprint-test-ca-$(openssl x509 -noout -hash -in "$cert/ca.crt").crt
if [ ! -f "$trusted" ]; then
  cp "$cert/ca.crt" "$trusted"
  update-ca-certificates >/dev/null 2>&1
fi

# A real printer: CUPS with cups-pdf (the PDFs land in ~/PDF).
pgrep -x cupsd >/dev/null || /usr/sbin/cupsd
for _ in $(seq 20); do lpstat -r >/dev/null 2>&1 && break; sleep 0.5; done
lpstat -p LabelPDF >/dev/null 2>&1 || lpadmin -p LabelPDF -v cups-pdf:/ -E -P /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd
