# make: 建置替身元件及資料庫；make run: 啟動網站，make stop: 停止；make test: 建置、啟動、測試後停止
PORT ?= 8080
FCGI_PORT ?= 9000
RUN = $(CURDIR)/build

all: src/bin/stubs.dll src/App_Data/pos.db

src/bin/stubs.dll: $(wildcard stubs/*.cs)
	mkdir -p src/bin
	mcs -t:library -out:$@ -r:System.Web -r:System.Data -r:System.Configuration -r:Mono.Data.Sqlite $^

src/App_Data/pos.db: src/App_Data/pos.sql
	rm -f $@
	sqlite3 $@ < $<

# 啟動 fastcgi-mono-server4 與 nginx (127.0.0.1:$(PORT)，FastCGI 於 127.0.0.1:$(FCGI_PORT))，記下 pid；STOP 依 pid 停止
define START
mkdir -p $(RUN) && \
printf 'daemon off; pid $(RUN)/nginx.pid; error_log $(RUN)/nginx.log;\nevents {}\nhttp { access_log off;\n server { listen 127.0.0.1:$(PORT); root $(CURDIR)/src;\n  location / { include /etc/nginx/fastcgi_params; fastcgi_param PATH_INFO ""; fastcgi_param SCRIPT_FILENAME $$document_root$$fastcgi_script_name; fastcgi_pass 127.0.0.1:$(FCGI_PORT); } } }\n' > $(RUN)/nginx.conf && \
{ fastcgi-mono-server4 --applications=/:$(CURDIR)/src --socket=tcp:127.0.0.1:$(FCGI_PORT) > $(RUN)/mono.log 2>&1 & echo $$! > $(RUN)/mono.pid; } && \
{ nginx -p $(RUN) -c $(RUN)/nginx.conf > $(RUN)/nginx.out 2>&1 & echo $$! > $(RUN)/nginx.run.pid; }
endef
STOP = kill $$(cat $(RUN)/nginx.run.pid) $$(cat $(RUN)/mono.pid)

run: all
	@$(START); echo "sign in: http://127.0.0.1:$(PORT)/signin.axd?USER_ID=st1 (or USER_ID=hq); make stop to stop"

stop:
	$(STOP)

test: all
	@$(START); PORT=$(PORT) bash tests/pages.sh; rc=$$?; $(STOP); exit $$rc

.PHONY: all run stop test
