CREATE TABLE Params (ParamName TEXT, ParamValue TEXT);
