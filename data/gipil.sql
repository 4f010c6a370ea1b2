-- gipil.mdb: class forming (students, and the groups kept apart).
-- Numbers are "number" (compared as numbers); text compares without case, as in Jet.
create table ban (bpre text collate nocase, bpri text collate nocase, bsex text collate nocase, bbigo text collate nocase, bnow text collate nocase, bno number, bname text collate nocase, bsuk number);
create table nosameban (nae text collate nocase, jj text collate nocase);
