-- USERDATA.db: the user's saved connections and trend recordings, shipped empty.
-- The build turns this file into USERDATA.db with the sqlite3 program. Plain INTEGER PRIMARY KEY
-- (no AUTOINCREMENT): the start-up migration copies every table of this file into the user's copy.
CREATE TABLE connections (id INTEGER PRIMARY KEY, product_id INTEGER, saved_name TEXT, connection_parameters TEXT, default_connection TEXT, created_at TEXT, updated_at TEXT);
CREATE TABLE signal_profiles (id INTEGER PRIMARY KEY, saved_name TEXT);
CREATE TABLE signal_values (id INTEGER PRIMARY KEY, connection_id INTEGER, parameter_id INTEGER, time TEXT, time_real TEXT, value TEXT, display_method TEXT, line_color TEXT, line_width TEXT, scaling TEXT, signal_profile_id INTEGER, channel_id INTEGER);
CREATE TABLE tmp_signals (parameter_id INTEGER, time TEXT, time_real TEXT, value TEXT, display_method TEXT, line_color TEXT, line_width TEXT, scaling TEXT, signal_profile_id INTEGER, channel_id INTEGER);
