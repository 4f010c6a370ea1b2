-- bname.mdb: the class lists (ban) and seats (seat); one copy of each per specialist class is made from them.
-- Numbers are "number" (compared as numbers); text compares without case, as in Jet.
create table ban (bno number, bname text collate nocase);
create table seat (bno number);
