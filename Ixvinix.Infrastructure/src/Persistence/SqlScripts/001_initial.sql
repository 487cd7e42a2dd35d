-- The till's local schema. MigrationRunner runs this file as one batch inside one transaction
-- and then records version 1 in schema_version, so the file creates that table itself.
--
-- Types follow how the code binds and reads: money and quantities REAL, flags and counts
-- INTEGER, times TEXT (yyyy-MM-ddTHH:mm:ssZ, plain days yyyy-MM-dd). There are no FOREIGN KEY
-- and no CHECK constraints: pulls write children before or without their parents and carry
-- whatever status values the server holds, and the wipe empties tables in any order.
-- A record kind in SyncRegistry gets its table with every mapped column, named as
-- SyncColumnNaming.ToLocalColumn names the device key, plus uuid, its scope column
-- (shop_uuid, or company_uuid for shops), is_deleted, created_at, updated_at and sync_status.
-- A pull writes NULL for a mapped key the server record lacks, so mapped columns stay nullable.

-- ------------------------------------------------------------------ local to this device

CREATE TABLE schema_version (
    version     INTEGER PRIMARY KEY,
    script_name TEXT NOT NULL,
    applied_at  TEXT NOT NULL
);

-- Key and value settings of this device; kept by the wipe and the restore.
CREATE TABLE device_settings (
    key        TEXT PRIMARY KEY NOT NULL,
    value      TEXT,
    updated_at TEXT
);

-- The pull position per record kind and shop. server_cursor is the server's cursor as
-- invariant text; NULL starts the next pull from the beginning.
CREATE TABLE sync_metadata (
    sync_entity_name TEXT NOT NULL,
    shop_uuid        TEXT NOT NULL,
    server_cursor    TEXT,
    last_pulled_at   TEXT,
    last_pushed_at   TEXT,
    PRIMARY KEY (sync_entity_name, shop_uuid)
);

-- Local saves waiting for upload, one row per record: id is "<Entity>:<uuid>".
CREATE TABLE outbox (
    id              TEXT PRIMARY KEY NOT NULL,
    entity          TEXT NOT NULL,
    entity_uuid     TEXT NOT NULL,
    op              TEXT NOT NULL,
    payload_json    TEXT NOT NULL,
    shop_uuid       TEXT NOT NULL,
    attempts        INTEGER NOT NULL,
    next_attempt_at TEXT NOT NULL,
    created_at      TEXT NOT NULL,
    last_error      TEXT
);

-- The business an offline setup creates; the server holds companies for linked tills.
CREATE TABLE companies (
    uuid          TEXT NOT NULL UNIQUE,
    name          TEXT,
    business_type TEXT,
    currency      TEXT,
    address       TEXT,
    phone_number  TEXT,
    email         TEXT,
    tax_number    TEXT,
    receipt_footer TEXT,
    created_at    TEXT,
    updated_at    TEXT,
    is_deleted    INTEGER NOT NULL DEFAULT 0,
    sync_status   TEXT NOT NULL DEFAULT 'pending'
);

-- Every stock change with its reason and the document behind it; written, never read back.
CREATE TABLE stock_movements (
    uuid           TEXT NOT NULL,
    product_uuid   TEXT,
    shop_uuid      TEXT,
    delta          REAL,
    reason         TEXT,
    reference_uuid TEXT,
    created_at     TEXT
);

-- ------------------------------------------------------------------ synced record kinds

CREATE TABLE shops (
    uuid           TEXT NOT NULL UNIQUE,
    name           TEXT,
    type           TEXT,
    logo           TEXT,
    location       TEXT,
    phone_number   TEXT,
    email          TEXT,
    tax_number     TEXT,
    receipt_footer TEXT,
    currency       TEXT,
    company_uuid   TEXT,
    is_deleted     INTEGER NOT NULL DEFAULT 0,
    created_at     TEXT,
    updated_at     TEXT,
    sync_status    TEXT NOT NULL DEFAULT 'pending'
);

CREATE TABLE product_categories (
    uuid        TEXT NOT NULL UNIQUE,
    name        TEXT,
    description TEXT,
    shop_uuid   TEXT,
    is_deleted  INTEGER NOT NULL DEFAULT 0,
    created_at  TEXT,
    updated_at  TEXT,
    sync_status TEXT NOT NULL DEFAULT 'pending'
);

-- type is 'quantity', 'weight', 'volume' or 'length'.
CREATE TABLE product_units (
    uuid            TEXT NOT NULL UNIQUE,
    name            TEXT,
    symbol          TEXT,
    type            TEXT,
    decimal_allowed INTEGER,
    active          INTEGER,
    shop_uuid       TEXT,
    is_deleted      INTEGER NOT NULL DEFAULT 0,
    created_at      TEXT,
    updated_at      TEXT,
    sync_status     TEXT NOT NULL DEFAULT 'pending'
);

CREATE TABLE expense_categories (
    uuid        TEXT NOT NULL UNIQUE,
    name        TEXT,
    description TEXT,
    shop_uuid   TEXT,
    is_deleted  INTEGER NOT NULL DEFAULT 0,
    created_at  TEXT,
    updated_at  TEXT,
    sync_status TEXT NOT NULL DEFAULT 'pending'
);

-- A method with no shop_uuid is offered in every shop. status is 1 when in use.
CREATE TABLE payment_methods (
    uuid        TEXT NOT NULL UNIQUE,
    name        TEXT,
    status      INTEGER,
    shop_uuid   TEXT,
    is_deleted  INTEGER NOT NULL DEFAULT 0,
    created_at  TEXT,
    updated_at  TEXT,
    sync_status TEXT NOT NULL DEFAULT 'pending'
);

-- rate is a percentage, 18 for 18 %.
CREATE TABLE taxes (
    uuid        TEXT NOT NULL UNIQUE,
    name        TEXT,
    rate        REAL,
    is_active   INTEGER,
    shop_uuid   TEXT,
    is_deleted  INTEGER NOT NULL DEFAULT 0,
    created_at  TEXT,
    updated_at  TEXT,
    sync_status TEXT NOT NULL DEFAULT 'pending'
);

CREATE TABLE wakala_wallets (
    uuid        TEXT NOT NULL UNIQUE,
    name        TEXT,
    active      INTEGER,
    shop_uuid   TEXT,
    is_deleted  INTEGER NOT NULL DEFAULT 0,
    created_at  TEXT,
    updated_at  TEXT,
    sync_status TEXT NOT NULL DEFAULT 'pending'
);

-- status is 'active', 'closed' or 'reconciled'.
CREATE TABLE wakala_shifts (
    uuid          TEXT NOT NULL UNIQUE,
    employee_name TEXT,
    shift_label   TEXT,
    status        TEXT,
    started_at    TEXT,
    ended_at      TEXT,
    shop_uuid     TEXT,
    is_deleted    INTEGER NOT NULL DEFAULT 0,
    created_at    TEXT,
    updated_at    TEXT,
    sync_status   TEXT NOT NULL DEFAULT 'pending'
);

CREATE TABLE customers (
    uuid           TEXT NOT NULL UNIQUE,
    name           TEXT,
    phone          TEXT,
    email          TEXT,
    address        TEXT,
    loyalty_points INTEGER,
    shop_uuid      TEXT,
    is_deleted     INTEGER NOT NULL DEFAULT 0,
    created_at     TEXT,
    updated_at     TEXT,
    sync_status    TEXT NOT NULL DEFAULT 'pending'
);

CREATE TABLE suppliers (
    uuid        TEXT NOT NULL UNIQUE,
    name        TEXT,
    phone       TEXT,
    email       TEXT,
    address     TEXT,
    shop_uuid   TEXT,
    is_deleted  INTEGER NOT NULL DEFAULT 0,
    created_at  TEXT,
    updated_at  TEXT,
    sync_status TEXT NOT NULL DEFAULT 'pending'
);

-- id is the rowid that products_fts indexes by; an explicit INTEGER PRIMARY KEY keeps it
-- stable through VACUUM and is copied by the restore. tracks_stock NULL counts as tracked,
-- reorder_level NULL as the default level, portions holds JSON text and expiry_date a day.
CREATE TABLE products (
    id               INTEGER PRIMARY KEY,
    uuid             TEXT NOT NULL UNIQUE,
    name             TEXT,
    buying_price     REAL,
    retail_price     REAL,
    wholesale_price  REAL,
    stock            REAL,
    tracks_stock     INTEGER,
    tracks_batches   INTEGER,
    reorder_level    REAL,
    reorder_quantity REAL,
    unit_uuid        TEXT,
    portions         TEXT,
    category_uuid    TEXT,
    barcode          TEXT,
    expiry_date      TEXT,
    description      TEXT,
    image            TEXT,
    shop_uuid        TEXT,
    is_deleted       INTEGER NOT NULL DEFAULT 0,
    created_at       TEXT,
    updated_at       TEXT,
    sync_status      TEXT NOT NULL DEFAULT 'pending'
);

-- A barcode belongs to one live product per shop: the scan looks it up here, and a save that
-- repeats one fails with the "already used" message. Deleted products do not hold their code.
CREATE UNIQUE INDEX products_shop_barcode ON products (shop_uuid, barcode)
    WHERE barcode IS NOT NULL AND is_deleted = 0;

-- direction is 'income' or 'expense'; payment_source names the wallet; at is the moment.
CREATE TABLE wakala_shift_expenses (
    uuid           TEXT NOT NULL UNIQUE,
    shift_uuid     TEXT,
    description    TEXT,
    category       TEXT,
    direction      TEXT,
    payment_source TEXT,
    amount         REAL,
    at             TEXT,
    shop_uuid      TEXT,
    is_deleted     INTEGER NOT NULL DEFAULT 0,
    created_at     TEXT,
    updated_at     TEXT,
    sync_status    TEXT NOT NULL DEFAULT 'pending'
);

CREATE TABLE wakala_shift_wallet_balances (
    uuid        TEXT NOT NULL UNIQUE,
    wallet_name TEXT,
    opening     REAL,
    closing     REAL,
    shift_uuid  TEXT,
    wallet_uuid TEXT,
    shop_uuid   TEXT,
    is_deleted  INTEGER NOT NULL DEFAULT 0,
    created_at  TEXT,
    updated_at  TEXT,
    sync_status TEXT NOT NULL DEFAULT 'pending'
);

CREATE TABLE product_batches (
    uuid         TEXT NOT NULL UNIQUE,
    product_uuid TEXT,
    batch_number TEXT,
    expiry_date  TEXT,
    quantity     REAL,
    unit_cost    REAL,
    received_at  TEXT,
    shop_uuid    TEXT,
    is_deleted   INTEGER NOT NULL DEFAULT 0,
    created_at   TEXT,
    updated_at   TEXT,
    sync_status  TEXT NOT NULL DEFAULT 'pending'
);

-- payment_method holds the method's name. sale_status is 'completed', 'cancelled_resalable'
-- or 'cancelled_unresalable'; discount_type 'percent' or 'fixed'.
CREATE TABLE sales (
    uuid            TEXT NOT NULL UNIQUE,
    sale_name       TEXT,
    payment_method  TEXT,
    tax_uuid        TEXT,
    tax_amount      REAL,
    total_amount    REAL,
    discount_amount REAL,
    discount_type   TEXT,
    amount_paid     REAL,
    amount_due      REAL,
    payment_status  TEXT,
    customer_uuid   TEXT,
    sale_status     TEXT,
    cancel_reason   TEXT,
    cancel_fee      REAL,
    shop_uuid       TEXT,
    is_deleted      INTEGER NOT NULL DEFAULT 0,
    created_at      TEXT,
    updated_at      TEXT,
    sync_status     TEXT NOT NULL DEFAULT 'pending'
);

-- payment_method holds the method's name; purchase_status is 'completed' or 'cancelled'.
CREATE TABLE purchases (
    uuid            TEXT NOT NULL UNIQUE,
    purchase_name   TEXT,
    supplier_uuid   TEXT,
    total_amount    REAL,
    paid_amount     REAL,
    payment_method  TEXT,
    tax_uuid        TEXT,
    tax_amount      REAL,
    purchase_status TEXT,
    cancel_reason   TEXT,
    cancel_fee      REAL,
    receipt         TEXT,
    shop_uuid       TEXT,
    is_deleted      INTEGER NOT NULL DEFAULT 0,
    created_at      TEXT,
    updated_at      TEXT,
    sync_status     TEXT NOT NULL DEFAULT 'pending'
);

-- expense_date is a plain day or a moment; payment_method holds the method's name.
CREATE TABLE expenses (
    uuid           TEXT NOT NULL UNIQUE,
    name           TEXT,
    amount         REAL,
    expense_date   TEXT,
    notes          TEXT,
    payment_method TEXT,
    receipt        TEXT,
    category_uuid  TEXT,
    shop_uuid      TEXT,
    is_deleted     INTEGER NOT NULL DEFAULT 0,
    created_at     TEXT,
    updated_at     TEXT,
    sync_status    TEXT NOT NULL DEFAULT 'pending'
);

CREATE TABLE stock_adjustments (
    uuid              TEXT NOT NULL UNIQUE,
    product_uuid      TEXT,
    previous_quantity REAL,
    next_quantity     REAL,
    adjustment_type   TEXT,
    transaction_name  TEXT,
    shop_uuid         TEXT,
    is_deleted        INTEGER NOT NULL DEFAULT 0,
    created_at        TEXT,
    updated_at        TEXT,
    sync_status       TEXT NOT NULL DEFAULT 'pending'
);

-- status is 'open' or 'closed'.
CREATE TABLE shifts (
    uuid          TEXT NOT NULL UNIQUE,
    user_id       INTEGER,
    staff_name    TEXT,
    opened_at     TEXT,
    closed_at     TEXT,
    opening_float REAL,
    closing_cash  REAL,
    status        TEXT,
    note          TEXT,
    shop_uuid     TEXT,
    is_deleted    INTEGER NOT NULL DEFAULT 0,
    created_at    TEXT,
    updated_at    TEXT,
    sync_status   TEXT NOT NULL DEFAULT 'pending'
);

-- shop_uuid is the sending shop, to_shop_uuid the receiving one.
CREATE TABLE stock_transfers (
    uuid            TEXT NOT NULL UNIQUE,
    to_shop_uuid    TEXT,
    product_uuid    TEXT,
    to_product_uuid TEXT,
    quantity        REAL,
    transferred_at  TEXT,
    note            TEXT,
    shop_uuid       TEXT,
    is_deleted      INTEGER NOT NULL DEFAULT 0,
    created_at      TEXT,
    updated_at      TEXT,
    sync_status     TEXT NOT NULL DEFAULT 'pending'
);

-- cost_price NULL falls back to the product's buying price.
CREATE TABLE sale_items (
    uuid         TEXT NOT NULL UNIQUE,
    sale_uuid    TEXT,
    product_uuid TEXT,
    pricing_type TEXT,
    quantity     REAL,
    price        REAL,
    cost_price   REAL,
    shop_uuid    TEXT,
    is_deleted   INTEGER NOT NULL DEFAULT 0,
    created_at   TEXT,
    updated_at   TEXT,
    sync_status  TEXT NOT NULL DEFAULT 'pending'
);

CREATE TABLE sale_payments (
    uuid                TEXT NOT NULL UNIQUE,
    sale_uuid           TEXT,
    payment_method_uuid TEXT,
    paid_at             TEXT,
    amount              REAL,
    shop_uuid           TEXT,
    is_deleted          INTEGER NOT NULL DEFAULT 0,
    created_at          TEXT,
    updated_at          TEXT,
    sync_status         TEXT NOT NULL DEFAULT 'pending'
);

CREATE TABLE sale_taxes (
    uuid        TEXT NOT NULL UNIQUE,
    sale_uuid   TEXT,
    tax_uuid    TEXT,
    name        TEXT,
    rate        REAL,
    amount      REAL,
    shop_uuid   TEXT,
    is_deleted  INTEGER NOT NULL DEFAULT 0,
    created_at  TEXT,
    updated_at  TEXT,
    sync_status TEXT NOT NULL DEFAULT 'pending'
);

CREATE TABLE purchase_items (
    uuid          TEXT NOT NULL UNIQUE,
    purchase_uuid TEXT,
    product_uuid  TEXT,
    batch_uuid    TEXT,
    quantity      REAL,
    unit_cost     REAL,
    shop_uuid     TEXT,
    is_deleted    INTEGER NOT NULL DEFAULT 0,
    created_at    TEXT,
    updated_at    TEXT,
    sync_status   TEXT NOT NULL DEFAULT 'pending'
);

CREATE TABLE purchase_taxes (
    uuid          TEXT NOT NULL UNIQUE,
    purchase_uuid TEXT,
    tax_uuid      TEXT,
    name          TEXT,
    rate          REAL,
    amount        REAL,
    shop_uuid     TEXT,
    is_deleted    INTEGER NOT NULL DEFAULT 0,
    created_at    TEXT,
    updated_at    TEXT,
    sync_status   TEXT NOT NULL DEFAULT 'pending'
);

-- count_status is 'draft', 'completed' or 'cancelled'.
CREATE TABLE stock_counts (
    uuid         TEXT NOT NULL UNIQUE,
    reference    TEXT,
    note         TEXT,
    count_status TEXT,
    counted_at   TEXT,
    shop_uuid    TEXT,
    is_deleted   INTEGER NOT NULL DEFAULT 0,
    created_at   TEXT,
    updated_at   TEXT,
    sync_status  TEXT NOT NULL DEFAULT 'pending'
);

-- quote_status is 'draft', 'sent', 'accepted', 'declined' or 'expired'; valid_until is a day.
CREATE TABLE quotations (
    uuid            TEXT NOT NULL UNIQUE,
    customer_uuid   TEXT,
    reference       TEXT,
    total_amount    REAL,
    discount_amount REAL,
    note            TEXT,
    quote_status    TEXT,
    valid_until     TEXT,
    sale_uuid       TEXT,
    shop_uuid       TEXT,
    is_deleted      INTEGER NOT NULL DEFAULT 0,
    created_at      TEXT,
    updated_at      TEXT,
    sync_status     TEXT NOT NULL DEFAULT 'pending'
);

-- return_status is 'completed' or 'cancelled'; payment_method holds the method's name.
CREATE TABLE sale_returns (
    uuid           TEXT NOT NULL UNIQUE,
    return_name    TEXT,
    customer_uuid  TEXT,
    total_refund   REAL,
    payment_method TEXT,
    reason         TEXT,
    return_status  TEXT,
    cancel_reason  TEXT,
    shop_uuid      TEXT,
    is_deleted     INTEGER NOT NULL DEFAULT 0,
    created_at     TEXT,
    updated_at     TEXT,
    sync_status    TEXT NOT NULL DEFAULT 'pending'
);

-- return_status is 'completed' or 'cancelled'; payment_method holds the method's name.
CREATE TABLE purchase_returns (
    uuid           TEXT NOT NULL UNIQUE,
    return_name    TEXT,
    supplier_uuid  TEXT,
    purchase_uuid  TEXT,
    total_refund   REAL,
    payment_method TEXT,
    reason         TEXT,
    return_status  TEXT,
    cancel_reason  TEXT,
    shop_uuid      TEXT,
    is_deleted     INTEGER NOT NULL DEFAULT 0,
    created_at     TEXT,
    updated_at     TEXT,
    sync_status    TEXT NOT NULL DEFAULT 'pending'
);

CREATE TABLE stock_count_items (
    uuid              TEXT NOT NULL UNIQUE,
    count_uuid        TEXT,
    product_uuid      TEXT,
    expected_quantity REAL,
    counted_quantity  REAL,
    reason            TEXT,
    unit_cost         REAL,
    shop_uuid         TEXT,
    is_deleted        INTEGER NOT NULL DEFAULT 0,
    created_at        TEXT,
    updated_at        TEXT,
    sync_status       TEXT NOT NULL DEFAULT 'pending'
);

CREATE TABLE quotation_items (
    uuid         TEXT NOT NULL UNIQUE,
    quote_uuid   TEXT,
    product_uuid TEXT,
    quantity     REAL,
    unit_price   REAL,
    shop_uuid    TEXT,
    is_deleted   INTEGER NOT NULL DEFAULT 0,
    created_at   TEXT,
    updated_at   TEXT,
    sync_status  TEXT NOT NULL DEFAULT 'pending'
);

CREATE TABLE sale_return_items (
    uuid         TEXT NOT NULL UNIQUE,
    return_uuid  TEXT,
    product_uuid TEXT,
    quantity     REAL,
    shop_uuid    TEXT,
    is_deleted   INTEGER NOT NULL DEFAULT 0,
    created_at   TEXT,
    updated_at   TEXT,
    sync_status  TEXT NOT NULL DEFAULT 'pending'
);

CREATE TABLE purchase_return_items (
    uuid         TEXT NOT NULL UNIQUE,
    return_uuid  TEXT,
    product_uuid TEXT,
    quantity     REAL,
    unit_cost    REAL,
    shop_uuid    TEXT,
    is_deleted   INTEGER NOT NULL DEFAULT 0,
    created_at   TEXT,
    updated_at   TEXT,
    sync_status  TEXT NOT NULL DEFAULT 'pending'
);

-- points are signed: earned positive, redeemed negative; type is 'earn', 'redeem' or 'adjust'.
CREATE TABLE loyalty_transactions (
    uuid          TEXT NOT NULL UNIQUE,
    customer_uuid TEXT,
    sale_uuid     TEXT,
    points        INTEGER,
    type          TEXT,
    note          TEXT,
    shop_uuid     TEXT,
    is_deleted    INTEGER NOT NULL DEFAULT 0,
    created_at    TEXT,
    updated_at    TEXT,
    sync_status   TEXT NOT NULL DEFAULT 'pending'
);

-- ------------------------------------------------------------------ product name search

-- An external-content index over products.name, sharing each product's rowid (products.id).
-- The triggers keep it in step with every insert, rename and delete, the server's upserts, the
-- wipe and the restore included; the restore and the wipe also send it 'rebuild'.
CREATE VIRTUAL TABLE products_fts USING fts5(name, content = 'products', content_rowid = 'id');

CREATE TRIGGER products_fts_insert AFTER INSERT ON products BEGIN
    INSERT INTO products_fts (rowid, name) VALUES (new.id, new.name);
END;

CREATE TRIGGER products_fts_delete AFTER DELETE ON products BEGIN
    INSERT INTO products_fts (products_fts, rowid, name) VALUES ('delete', old.id, old.name);
END;

CREATE TRIGGER products_fts_update AFTER UPDATE OF name ON products BEGIN
    INSERT INTO products_fts (products_fts, rowid, name) VALUES ('delete', old.id, old.name);
    INSERT INTO products_fts (rowid, name) VALUES (new.id, new.name);
END;
