-- gaesung.mdb: the class notice; ww.nn holds a document as text.
-- Numbers are "number" (compared as numbers); text compares without case, as in Jet.
create table ww (sno number, nn text collate nocase);
