-- sm_md.mdb: the school calendar: days, weeks, events, the days' subject hours and the events whose date differs by class.
-- Numbers are "number" (compared as numbers); text compares without case, as in Jet.
create table sm_md (mdno number, amd text collate nocase, atweek text collate nocase, ay text collate nocase);
create table sm_md_haksa (mdno number, amd text collate nocase, ay text collate nocase, bcolor text collate nocase, atweek text collate nocase);
create table basesmmd (abase text collate nocase, baseno number, basemd number);
create table huhangsa (huno number, sno number, shmd text collate nocase, huchasi text collate nocase, huha text collate nocase, huyear text collate nocase, huweek text collate nocase, nayoung text collate nocase, yuil text collate nocase, husubj text collate nocase, y0 text collate nocase, y1 text collate nocase, y2 text collate nocase, y3 text collate nocase, y4 text collate nocase, y5 text collate nocase, y6 text collate nocase);
create table ypone (pm text collate nocase, pw number, pd text collate nocase);
create table yptwo (pm text collate nocase, pw number, pd text collate nocase);
create table hangsasubj (ano number, mdno number, ahname text collate nocase, ahsubjcon text collate nocase, ahmd text collate nocase, ahsubj text collate nocase, ahchasi text collate nocase, huyear text collate nocase, huchasi text collate nocase, w_nae text collate nocase, sp_t text collate nocase);
create table hangsasubj_j (ano number, mdno number, sno text collate nocase, ahname text collate nocase, ahsubjcon text collate nocase, ahmd text collate nocase, ahsubj text collate nocase, ahchasi text collate nocase, ayoung text collate nocase, w_nae text collate nocase, sp_t text collate nocase, sp1 text collate nocase, sp2 text collate nocase, sp3 text collate nocase, exx text collate nocase);
create table dan (mdno number, md text collate nocase, mdlong text collate nocase, chasi text collate nocase, y0 text collate nocase, y1 text collate nocase, y2 text collate nocase, y3 text collate nocase, y4 text collate nocase, y5 text collate nocase, y6 text collate nocase);
create table yuiltime (ayear text collate nocase, hakgi text collate nocase, y1 text collate nocase, y2 text collate nocase, y3 text collate nocase, y4 text collate nocase, y5 text collate nocase, y6 text collate nocase);
create table banh_bigo (ban text collate nocase, huyear text collate nocase, shmd text collate nocase, nayoung text collate nocase, huchasi text collate nocase, amd text collate nocase, yuil text collate nocase, husubj text collate nocase);
