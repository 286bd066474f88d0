-- The AAWQT_db_spr2 database: the tables and columns that FormLongTermTest reads, in plain SQL
-- that both SQL Server and PostgreSQL take.
create table UserTable (
    userID int primary key,
    userName varchar(50) not null
);

create table TestDateAndLocation (
    locationDateID int primary key,
    _date date not null,
    streetAddress varchar(100),
    zipCode int
);

-- particulates in PPM
create table AirTestResult (
    userID int not null references UserTable (userID),
    locationDateID int not null references TestDateAndLocation (locationDateID),
    particulates float
);

-- coliforms: 0 is negative, any other value positive; turbidity in NTU
create table WaterTestResult (
    userID int not null references UserTable (userID),
    locationDateID int not null references TestDateAndLocation (locationDateID),
    coliforms int,
    turbidity float
);
