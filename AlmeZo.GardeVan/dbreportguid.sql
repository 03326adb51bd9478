-- The table into which DataManager writes the keys of a {PK=column} statement.
CREATE TABLE IF NOT EXISTS dbreportguid (uid varchar(128));
