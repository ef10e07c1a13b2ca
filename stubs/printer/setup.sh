#!/usr/bin/env bash
# Stands for the printer: starts Debian's CUPS and gives it the cups-pdf queue "PDF" as the
# default printer, so a printed page ends as a PDF in the folder /etc/cups/cups-pdf.conf names
# (Out; ~/PDF of the printing user by default). Safe to run again; starting and adding need root.
set -e
running() { lpstat -r 2>/dev/null | grep -qx "scheduler is running"; }
if ! running; then
    mkdir -p /run/cups
    cupsd </dev/null >/dev/null 2>&1
    for i in $(seq 50); do running && break; sleep 0.2; done
fi
lpstat -v PDF >/dev/null 2>&1 || lpadmin -p PDF -E -v cups-pdf:/ -P /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd 2>/dev/null
lpstat -d | grep -q ": PDF$" || lpadmin -d PDF
