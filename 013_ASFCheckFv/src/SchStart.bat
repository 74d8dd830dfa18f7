#!/usr/bin/env cmd
@echo off
rem enables the check tasks that restart the processes ASFCheckFv stops (the first line lets Mono run this file through cmd)
schtasks /Change /TN "ASF950 check EXT01" /ENABLE
schtasks /Change /TN "ASF950 check MSM" /ENABLE
schtasks /Change /TN "ASF950 check BM" /ENABLE
schtasks /Change /TN "ASF950 check PPS" /ENABLE
exit /b 0
