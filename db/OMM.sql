-- OMM database ("OMM", owner role "OMM_USER"): the table 013 ASFCheckFv reads.
-- Run inside the OMM database as OMM_USER.

-- Cameras; the probe takes the first by camera_id. guid and mac_address go into Redis as they are.
CREATE TABLE camera_info (
    camera_id bigint PRIMARY KEY,
    guid varchar(64) NOT NULL,
    mac_address varchar(17) NOT NULL,
    ip_address varchar(64)
);
