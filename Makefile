# make: builds the stand-ins of stubs/ and the solution.
# make test: builds, then runs the tests under their own Xvfb (openbox minimizes windows there)
# with the FTP server of tests/ftpd.py.
# make run: builds, then starts the program on $DISPLAY (data.fu is kept in this folder).
TEST_DISPLAY ?= :97
FTP_ROOT ?= /tmp/ftpuploader-ftp
export LD_LIBRARY_PATH := $(CURDIR)/stubs$(if $(LD_LIBRARY_PATH),:$(LD_LIBRARY_PATH))
ifeq ($(wildcard /dev/snd),)
export ALSA_CONFIG_PATH := $(CURDIR)/stubs/asound.conf
endif

all: stubs/libUser32.so stubs/libShell32.so
	dotnet build FTPUploader.sln

stubs/libUser32.so: stubs/user32.c
	gcc -shared -fPIC -O2 -Wall -o $@ $< -lX11 -lpthread

stubs/libShell32.so: stubs/shell32.c
	gcc -shared -fPIC -O2 -Wall -o $@ $<

test: all
	rm -rf $(FTP_ROOT)
	Xvfb $(TEST_DISPLAY) -screen 0 1024x768x24 & xvfb=$$!; \
	sleep 1; DISPLAY=$(TEST_DISPLAY) openbox & wm=$$!; \
	/usr/bin/python3 tests/ftpd.py $(FTP_ROOT) 2>/dev/null & ftpd=$$!; \
	sleep 2; \
	DISPLAY=$(TEST_DISPLAY) FTP_ROOT=$(FTP_ROOT) dotnet test FTPUploader.sln --no-build; status=$$?; \
	kill $$ftpd $$wm $$xvfb; exit $$status

run: all
	mono src/FTPUploader/bin/Debug/net48/FTPUploader.exe

.PHONY: all test run
