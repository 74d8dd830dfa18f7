#!/usr/bin/env cmd
@echo off
rem disables the check tasks that restart the processes ASFCheckFv stops (the first line lets Mono run this file through cmd)
schtasks /Change /TN "ASF950 check EXT01" /DISABLE
schtasks /Change /TN "ASF950 check MSM" /DISABLE
schtasks /Change /TN "ASF950 check BM" /DISABLE
schtasks /Change /TN "ASF950 check PPS" /DISABLE
exit /b 0
