#!/usr/bin/env bash
# 以 curl 操作已啟動的網站 (make test 啟動)：每項作業一個測試，及其所依的分支
BASE=http://127.0.0.1:${PORT:-8080}
T=$(mktemp -d); trap 'rm -rf "$T"' EXIT
pass=0; fail=0

for i in $(seq 120); do [ "$(curl -s -o /dev/null -w '%{http_code}' "$BASE/signin.axd")" = 302 ] && break; sleep 1; done

req() { code=$(curl -s -m 60 -c "$T/cj" -b "$T/cj" -o "$T/page" -w '%{http_code}' "$@"); }
signin() { rm -f "$T/cj"; req -L "$BASE/signin.axd?USER_ID=$1"; }
get() { req "$BASE/$1"; }
# 如瀏覽器送出表單：所給欄位，其餘為頁面的隱藏欄位及公告類別 (預設總公司公告)
postback() {
  local args=() f
  for f in "$@"; do args+=(--data-urlencode "$f"); done
  while read -r f; do
    case " $* " in *" ${f%%=*}="*) ;; *) args+=(--data-urlencode "$f") ;; esac
  done < <(echo "cbBoard1=總公司公告"; grep -o '<input type="hidden" name="[^"]*" id="[^"]*" value="[^"]*"' "$T/page" | sed 's/.*name="\([^"]*\)".*value="\([^"]*\)"/\1=\2/')
  req "${args[@]}" "$BASE/mainpage1.aspx"
}
has() { [ "$code" = 200 ] && grep -qF -- "$1" "$T/page"; }
hasnt() { [ "$code" = 200 ] && ! grep -qF -- "$1" "$T/page"; }
# 公告標題連結所開的 UTL_Board.aspx
board_link() { grep -o "BoardPopUpWin(&#39;UTL_Board.aspx?Sel=[0-9]*&amp;Sel2=$1" "$T/page" | head -1 | sed 's/.*&#39;//; s/&amp;/\&/'; }
run() { if "$2"; then pass=$((pass+1)); echo "ok   $1"; else fail=$((fail+1)); echo "FAIL $1"; fi; }

board_hq() {
  signin st1 && has '總公司-年終盤點通知' && has '總公司-冬季新品上市' && hasnt '秋季促銷活動' &&
  grep -A1 'color:Red' "$T/page" | grep -qF '年終盤點通知' && has '請各店長務必配合辦理，如有疑 <a' && hasnt '營業部' &&
  has '&lt;內詳&gt;' && has "alert('今日有新消息發布。')"
}
board_store() {
  signin st1 && postback cbBoard1=門市公告 __EVENTTARGET=cbBoard1 &&
  has '台北店-台北店排班表' && hasnt '台中店設備維修' && hasnt '台北店舊公告' && hasnt '今日有新消息發布' && hasnt '年終盤點通知' &&
  postback cbBoard1=總公司公告 __EVENTTARGET=cbBoard1 && has '總公司-年終盤點通知' && hasnt '台北店排班表'
}
figures_store() {
  signin st1 && has '製表日期時間' && has 'snoQRY1_0">1<' && has 'snoQRY2_0">3<' && has '<td>4710001</td><td>紅茶</td><td>3</td>' &&
  has '綠茶' && hasnt '熱咖啡' && hasnt '奶茶' && hasnt '菠蘿麵包' && hasnt 'name="cbQRY"'
}
sel_alerts() {
  get 'mainpage1.aspx?Sel=OLAP' && has "alert('完成重設OLAP狀態！')" &&
  get 'mainpage1.aspx?Sel=X1' && has "alert('您無此作業權限(X1)。')"
}
hq_picker() {
  signin hq && has '<option value="ST01;台北店;2">' && has '<option value="ST02;台中店;2">' && hasnt 'HQ01;' &&
  hasnt 'snoQRY1' && hasnt '<td>4710001</td>'
}
hq_choose() {
  signin hq && hasnt '製表日期時間' && postback 'cbQRY=ST01;台北店;2' __EVENTTARGET=cbQRY &&
  has '製表日期時間' && has 'snoQRY1_0">1<' && has 'snoQRY2_0">3<' && has '<td>紅茶</td>' && hasnt '熱咖啡' &&
  postback 'cbQRY=ST02;台中店;2' __EVENTTARGET=cbQRY && has 'snoQRY1_0">2<' && has 'snoQRY2_0">4<' && has '<td>熱咖啡</td>' && hasnt '<td>紅茶</td>'
}
hq_button() {
  signin hq && postback cbQRY= btnQRY=查詢 && hasnt 'snoQRY1' && hasnt '<td>4710001</td>' &&
  postback 'cbQRY=ST01;台北店;2' btnQRY=查詢 && has 'snoQRY1_0">1<' && has '<td>紅茶</td>'
}
filter_store() {
  signin st1 && has '<option value="HF$">(All)</option>' && has '4710001 - 紅茶</option>' && has '4710002 - 綠茶</option>' &&
  hasnt '4710003 -' && hasnt '4710004 -'
}
filter_choose() {
  signin st1 && postback __EVENTTARGET=gvQRY3 "__EVENTARGUMENT=HF\$[pay]='4710002'" && has '<td>4710002</td>' && hasnt '<td>4710001</td>' &&
  postback __EVENTTARGET=gvQRY3 '__EVENTARGUMENT=HF$' && has '<td>4710002</td>' && has '<td>4710001</td>'
}
filter_hq() {
  signin hq && postback 'cbQRY=ST02;台中店;2' __EVENTTARGET=cbQRY && has '4710003 - 熱咖啡</option>' && hasnt '4710001 -'
}
board_opens() {
  signin st1 && get "$(board_link HQ)" && has '<h3>總公司-年終盤點通知</h3>' && has '如有疑問請洽總公司營業部' &&
  signin st1 && postback cbBoard1=門市公告 __EVENTTARGET=cbBoard1 && get "$(board_link ST)" &&
  has '<h3>台北店-台北店排班表</h3>' && has '<b>店內</b>'
}
board_unknown() {
  get 'UTL_Board.aspx?Sel=999&Sel2=HQ' && hasnt '<h3>' && get 'UTL_Board.aspx?Sel=1&Sel2=XX' && hasnt '<h3>'
}

run '總公司公告：目前公告，今日新訊息提示，H 級紅色' board_hq
run '門市公告：只列本門市目前公告，無今日公告不提示' board_store
run '門市使用者：今日製貨、送貨進貨、銷售' figures_store
run 'Sel=OLAP 與無權限提示' sel_alerts
run '總公司：門市選單不含總公司，未選門市時無資料' hq_picker
run '總公司：選門市顯示該門市資料' hq_choose
run '總公司：查詢鍵' hq_button
run '銷售表頭篩選：本門市今日品項' filter_store
run '銷售表頭篩選：選品項及 (All)' filter_choose
run '銷售表頭篩選：總公司所選門市' filter_hq
run '公告連結開啟 UTL_Board.aspx' board_opens
run 'UTL_Board.aspx：查無公告' board_unknown

echo "$pass passed, $fail failed"
[ "$fail" = 0 ]
