-- BURNIN.db: burn-in test records, shipped empty.
-- The build turns this file into BURNIN.db with the sqlite3 program.
CREATE TABLE registered_devices (id INTEGER PRIMARY KEY, device_sn TEXT, registered_at TEXT, unregistered_at TEXT);
CREATE TABLE settings (id INTEGER PRIMARY KEY, name TEXT, value TEXT, updated_at TEXT);
CREATE TABLE burnin_logs (id INTEGER PRIMARY KEY, device_id INTEGER, log_time TEXT, log_data TEXT);
CREATE TABLE burnin_results (id INTEGER PRIMARY KEY, device_id INTEGER, start_at TEXT, end_at TEXT, test_passed INTEGER, last_fault TEXT);
