# Builds every part with Mono's xbuild into bin/, then the NUnit tests with the dotnet SDK.
NUGET ?= $(HOME)/.nuget/packages
NUNIT = $(NUGET)/nunit.consolerunner/3.16.3/tools/nunit3-console.exe
TESTDLL = tests/FSQReporting.Tests/bin/Debug/net48/FSQReporting.Tests.dll

.PHONY: build test

build:
	$(MAKE) -s -C stubs/win32
	xbuild /nologo /verbosity:minimal FSQReporting.sln
	dotnet build tests/FSQReporting.Tests -nologo -v q

test: build
	LD_LIBRARY_PATH=$(CURDIR)/bin xvfb-run -a mono $(NUNIT) $(TESTDLL) --noresult
