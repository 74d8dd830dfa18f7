-- MM database: the registered licences, read by the install wizard's licence page (012
-- LicenseManagement). license_key_state 1 = activated; product holds the model name
-- (e.g. WV-ASFE904) that the page adds up.
CREATE TABLE license_info (
    seq               serial PRIMARY KEY,
    license_key       varchar(64)  NOT NULL,
    license_key_state smallint     NOT NULL DEFAULT 0,
    product           varchar(32)  NOT NULL,
    license_name      varchar(64)  NOT NULL,
    ch_number         smallint     NOT NULL DEFAULT 0,
    expiration_date   timestamp,
    create_user       varchar(32),
    create_datetime   timestamp    DEFAULT now(),
    update_user       varchar(32),
    update_datetime   timestamp
);
