-- BRK database ("BRK", owner role "BRK_USER"): the tables 003 ASF950IOManager reads.
-- Run inside the BRK database as BRK_USER. update_datetime is what the service polls for changes.

-- Terminals; type 999000001 is the IOManager's alarm listener (host: IP literal, port: text).
CREATE TABLE terminal_info (
    terminal_info_id bigserial PRIMARY KEY,
    type numeric NOT NULL,
    host varchar(64),
    port varchar(8),
    delete_flg numeric(1) NOT NULL DEFAULT 0,
    update_datetime timestamp NOT NULL DEFAULT now()
);

-- Modbus TCP I/O units.
CREATE TABLE iounit_info (
    iounit_info_id bigserial PRIMARY KEY,
    ip_address varchar(64),
    port varchar(8),
    model_name varchar(64),
    delete_flg numeric(1) NOT NULL DEFAULT 0,
    update_datetime timestamp NOT NULL DEFAULT now()
);

-- Cameras, found by the GUID in a face alarm.
CREATE TABLE camera_info (
    camera_info_id bigserial PRIMARY KEY,
    guid varchar(64),
    delete_flg numeric(1) NOT NULL DEFAULT 0,
    update_datetime timestamp NOT NULL DEFAULT now()
);

-- What a face alarm of a camera does: output bit bitpos (1..) of an I/O unit on for dwell_time ms.
CREATE TABLE iounit_action (
    iounit_action_id bigserial PRIMARY KEY,
    camera_info_id bigint,
    iounit_info_id bigint,
    bitpos smallint,
    dwell_time integer,
    delete_flg numeric(1) NOT NULL DEFAULT 0,
    update_datetime timestamp NOT NULL DEFAULT now()
);

-- Settings by key pair, written by the install wizard (012): the graphics board, the minimal-product
-- flag and request limits, and the server function (unregist_func 1 = Unregist, 0 = RtAlarm).
CREATE TABLE parameter_info (
    key1 varchar(64) NOT NULL,
    key2 varchar(64) NOT NULL,
    value varchar(256),
    update_datetime timestamp NOT NULL DEFAULT now(),
    PRIMARY KEY (key1, key2)
);
INSERT INTO parameter_info (key1, key2, value) VALUES
    ('gpu', 'product_name', ''),
    ('server', 'system', '0'),
    ('request', 'max_receive_count', '90'),
    ('request', 'max_avg_receive_count', '90'),
    ('request', 'unregist_status', '2'),
    ('request', 'unregist_func', '0');

-- Detection areas; area 1 is reset to detect_status 1 when the Unregist function is turned off.
CREATE TABLE area_info (
    area_id integer PRIMARY KEY,
    detect_status integer NOT NULL DEFAULT 1,
    update_datetime timestamp NOT NULL DEFAULT now()
);
INSERT INTO area_info (area_id) VALUES (1);
