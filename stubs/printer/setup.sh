#!/bin/bash
# Stand-in for the office printer: a CUPS queue "LumberAid" on Debian's printer-driver-cups-pdf,
# made the default printer. Its PPD is Debian's CUPS-PDF_opt.ppd with Letter paper and an InputSlot
# option added (Mono lists paper sources from InputSlot; with none, PaperSources[0] throws).
# Printed pages land as PDF files in ~/PDF of the printing user (/root/PDF for root); Mono sends no
# job title, so they are named Untitled…-job_<n>.pdf (the newest is the last print).
# Needs Debian's cups and printer-driver-cups-pdf; runs as root; idempotent.
set -e
up() { lpstat -r 2>/dev/null | grep -q 'is running'; }
up || cupsd
for i in $(seq 50); do up && break; sleep 0.2; done
ppd=$(mktemp)
sed -e 's/^\*Default\(PageSize\|PageRegion\|ImageableArea\|PaperDimension\): A4/*Default\1: Letter/' \
	-e '/^\*CloseGroup: General/i *OpenUI *InputSlot/Paper Source: PickOne\n*OrderDependency: 20 AnySetup *InputSlot\n*DefaultInputSlot: Auto\n*InputSlot Auto/Automatic: ""\n*CloseUI: *InputSlot' \
	/usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd > $ppd
lpadmin -p LumberAid -E -v cups-pdf:/ -P $ppd
rm -f $ppd
lpadmin -d LumberAid
