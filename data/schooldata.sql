-- schooldata.mdb: the textbook publishers per subject and grade.
-- Numbers are "number" (compared as numbers); text compares without case, as in Jet.
create table subjlist (anum number, ayear text collate nocase, subj text collate nocase, chulpansa text collate nocase);
