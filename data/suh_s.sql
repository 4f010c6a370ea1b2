-- suh_s.mdb: the assessment plans, one table per subject made from ex.
-- Numbers are "number" (compared as numbers); text compares without case, as in Jet.
create table ex (prim number, sno number, ahak text collate nocase, sdan text collate nocase, anae text collate nocase, ayung text collate nocase, asigim text collate nocase, asigiw text collate nocase, ayu text collate nocase, sungchi text collate nocase, acha text collate nocase, summa text collate nocase, aweekt text collate nocase);
