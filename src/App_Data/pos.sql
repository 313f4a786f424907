-- 結構及測試資料 (SQLite；日期以建檔當日為準)
create table POS_storedat(NO_STORE varchar(10) primary key, NM_STORE nvarchar(50), TYPE_STORE char(1));
insert into POS_storedat values('HQ01','總公司','1'), ('ST01','台北店','2'), ('ST02','台中店','2');

create table POS_userdat(USER_ID varchar(20) primary key, NO_STORE varchar(10));
insert into POS_userdat values('hq','HQ01'), ('st1','ST01'), ('st2','ST02');

create table HQ_postdoc(UID integer primary key, NO_STORE varchar(10), SUBJECT nvarchar(100), DESCRIPTIONHTML ntext,
  CREATE_ID varchar(20), CREATE_DT datetime, MESGLEVEL char(1), BEG_DATE char(8), END_DATE char(8));
create table POS_postdoc(UID integer primary key, NO_STORE varchar(10), SUBJECT nvarchar(100), DESCRIPTIONHTML ntext,
  CREATE_ID varchar(20), CREATE_DT datetime, MESGLEVEL char(1), BEG_DATE char(8), END_DATE char(8));
insert into HQ_postdoc values
 (1,'HQ01','年終盤點通知','<p>各門市請於本週日營業結束後進行年終盤點，盤點表於隔日中午前回傳總公司會計部，逾時未回傳者將列入本季門市考核項目，請各店長務必配合辦理，如有疑問請洽總公司營業部。</p>','hq',datetime('now','localtime','start of day','+8 hours'),'H',strftime('%Y%m%d','now','localtime','-1 day'),strftime('%Y%m%d','now','localtime','+30 days')),
 (2,'HQ01','冬季新品上市','<p>冬季新品<b>熱可可</b>下週一起販售。</p>','hq',datetime('now','localtime','-3 days'),'N',strftime('%Y%m%d','now','localtime','-3 days'),strftime('%Y%m%d','now','localtime','+10 days')),
 (3,'HQ01','秋季促銷活動','<p>秋季促銷活動已結束。</p>','hq',datetime('now','localtime','-20 days'),'N',strftime('%Y%m%d','now','localtime','-20 days'),strftime('%Y%m%d','now','localtime','-1 day'));
insert into POS_postdoc values
 (1,'ST01','台北店排班表','<p>下週排班表已公布於<b>店內</b>。</p>','st1',datetime('now','localtime','-2 days'),'N',strftime('%Y%m%d','now','localtime','-2 days'),strftime('%Y%m%d','now','localtime','+5 days')),
 (2,'ST02','台中店設備維修','<p>冷藏櫃維修中。</p>','st2',datetime('now','localtime','-1 days'),'H',strftime('%Y%m%d','now','localtime','-1 days'),strftime('%Y%m%d','now','localtime','+5 days')),
 (3,'ST01','台北店舊公告','<p>已過期。</p>','st1',datetime('now','localtime','-9 days'),'N',strftime('%Y%m%d','now','localtime','-9 days'),strftime('%Y%m%d','now','localtime','-2 days'));

-- 製貨、送貨進貨、銷售 (sys_date 為 yyyy-MM-dd)
create table makerec(comcode varchar(10), sys_date char(10), sno integer, FA2 nvarchar(50), qty integer);
create table shiprec(comcode varchar(10), sys_date char(10), sno integer, FA2 nvarchar(50), qty integer);
create table salerec(comcode varchar(10), sys_date char(10), barcode varchar(20), FA2 nvarchar(50), qty integer, amt numeric);
insert into makerec values('ST01',date('now','localtime'),11,'白吐司',20), ('ST02',date('now','localtime'),12,'起司蛋糕',5),
 ('ST01',date('now','localtime','-1 day'),15,'菠蘿麵包',9);
insert into shiprec values('ST01',date('now','localtime'),13,'鮮乳',30), ('ST02',date('now','localtime'),14,'豆漿',10);
insert into salerec values('ST01',date('now','localtime'),'4710001','紅茶',2,50), ('ST01',date('now','localtime'),'4710001','紅茶',1,25),
 ('ST01',date('now','localtime'),'4710002','綠茶',3,75), ('ST02',date('now','localtime'),'4710003','熱咖啡',1,45),
 ('ST01',date('now','localtime','-1 day'),'4710004','奶茶',4,120);
