-- jundam.mdb: the subjects that specialist teachers take, per grade and class.
-- Numbers are "number" (compared as numbers); text compares without case, as in Jet.
create table jundam (jyear number, jban number, jsubj text collate nocase, hakgi1 text collate nocase, hakgi2 text collate nocase);
