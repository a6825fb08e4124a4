# Builds every part with Mono's xbuild into bin/, then the NUnit tests with the dotnet SDK.
NUGET ?= $(HOME)/.nuget/packages
NUNIT = $(NUGET)/nunit.consolerunner/3.16.3/tools/nunit3-console.exe
TESTDLL = tests/FSQReporting.Tests/bin/Debug/net48/FSQReporting.Tests.dll

.PHONY: build test run

build:
	$(MAKE) -s -C stubs/win32
	xbuild /nologo /verbosity:minimal FSQReporting.sln
	dotnet build tests/FSQReporting.Tests -nologo -v q

# The tests talk to the SQL Server stand-in on port SQLPORT (tests/FSQReporting.Tests/app.config),
# with a fresh database file in a temp folder; it is stopped afterwards, keeping the tests' exit code.
SQLPORT = 14331

test: build
	@DB=$$(mktemp -d); mono bin/SqlServer.exe $(SQLPORT) $$DB/FSQReports.db > $$DB/sql.log 2>&1 & PID=$$!; \
	for i in $$(seq 50); do grep -q listening $$DB/sql.log 2>/dev/null && break; sleep 0.2; done; \
	LD_LIBRARY_PATH=$(CURDIR)/bin xvfb-run -a mono $(NUNIT) $(TESTDLL) --noresult > $$DB/tests.log 2>&1; RC=$$?; \
	cat $$DB/tests.log; sed -n 's/.*Passed: \([0-9]*\), Failed: \([0-9]*\).*/\1 passed, \2 failed/p' $$DB/tests.log; \
	kill $$PID; rm -rf $$DB; exit $$RC

# Starts the program (run.sh): make run VOLUME=/some/folder shows that folder as drive C:.
run:
	./run.sh $(VOLUME)
