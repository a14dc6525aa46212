-- Tables the pages read and write. workplan and workcompliance keep the column order of their
-- INSERTs, since the reports read `select *` by position.
CREATE TABLE user_master (
  user_id VARCHAR(50) NOT NULL PRIMARY KEY,
  name VARCHAR(100) NOT NULL,
  role VARCHAR(50) NOT NULL,
  password VARCHAR(100) NOT NULL,
  email_id VARCHAR(100)
);

CREATE VIEW users_info AS
  SELECT user_id, name AS disp_name, password, email_id FROM user_master;

CREATE TABLE ulb_master (
  ulb_code VARCHAR(20) NOT NULL PRIMARY KEY,
  ulb_name VARCHAR(100) NOT NULL
);

CREATE TABLE workplan (
  slno VARCHAR(10) NOT NULL PRIMARY KEY,
  ulb_code VARCHAR(20),
  ulb_name VARCHAR(100),
  entrdt DATE,
  scheme VARCHAR(100),
  schemeother VARCHAR(200),
  dept VARCHAR(100),
  deptother VARCHAR(200),
  desig VARCHAR(100),
  desigother VARCHAR(200),
  staff_name VARCHAR(100),
  year_workplan INT,
  month_workplan VARCHAR(20),
  month_workplan_id INT,
  week_workplan INT,
  details_workplan TEXT,
  ins_dt DATETIME
);

CREATE TABLE workcompliance (
  slno VARCHAR(10) NOT NULL PRIMARY KEY,
  ulb_code VARCHAR(20),
  ulb_name VARCHAR(100),
  entrdt DATE,
  scheme VARCHAR(100),
  schemeother VARCHAR(200),
  dept VARCHAR(100),
  deptother VARCHAR(200),
  desig VARCHAR(100),
  desigother VARCHAR(200),
  staff_name VARCHAR(100),
  year_workplan INT,
  month_workplan VARCHAR(20),
  month_workplan_id INT,
  week_workplan INT,
  details_workcompliance TEXT,
  ins_dt DATETIME
);
