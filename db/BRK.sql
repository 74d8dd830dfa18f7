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
