-- OMM database ("OMM", owner role "OMM_USER"): the table 013 ASFCheckFv reads.
-- Run inside the OMM database as OMM_USER.

-- Cameras; the probe takes the first by camera_id. guid and mac_address go into Redis as they are.
CREATE TABLE camera_info (
    camera_id bigint PRIMARY KEY,
    guid varchar(64) NOT NULL,
    mac_address varchar(17) NOT NULL,
    ip_address varchar(64)
);

-- Settings by key pair, written by the install wizard (012): the graphics board, the minimal-product
-- flag and the request limits.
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
    ('request', 'max_avg_receive_count', '90');
