/*
 * Holds a fixed, in-memory catalogue of the record types exchanged during sync. Each record type
 * has a table name, a level, the permission needed to push it, a scoping column, and two
 * field-name maps between device payload keys and table columns. PushOrder lists the same 34 names
 * as All, in the same order, and All's levels never decrease along it, from 0 up to 6. ByName
 * indexes All once, during static initialization, and Has and Get read only that index. Every
 * lookup is ordinal and case-sensitive.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixvinix.Contracts.Sync;

namespace Ixvinix.Contracts.Generated;

/// <summary>
/// The class has no instance state. All four properties are get-only and are set when the type is
/// first touched, so every caller shares one set of objects. Property initializers run top to
/// bottom: PushOrder, then All, then ByName. ByName must stay below All, because if it ran first,
/// All would still be null when ToDictionary runs. Any failure during this setup, such as a
/// duplicate Name, surfaces as a TypeInitializationException, and the class then stays unusable for
/// the rest of the process.
/// </summary>
public static class SyncRegistry
{
    /// <summary>
    /// Gives the sequence in which entity kinds are pushed, placing each kind after the kinds its
    /// uuid fields name. For example, Products follows ProductUnits and ProductCategories
    /// (unitUuid, categoryUuid), SaleItems follows Sales and Products, and PurchaseItems follows
    /// ProductBatches (batchUuid). The list is written out by hand rather than derived from All,
    /// and nothing here keeps the two in step. A new entity therefore has to be added to both,
    /// keeping levels non-decreasing as they are now. Entries must match All's Name values exactly,
    /// because ByName compares ordinally.
    /// </summary>
    public static IReadOnlyList<string> PushOrder { get; } = [
        "Shops",
        "ProductCategories",
        "ProductUnits",
        "ExpenseCategories",
        "PaymentMethods",
        "Taxes",
        "WakalaWallets",
        "WakalaShifts",
        "Customers",
        "Suppliers",
        "Products",
        "WakalaShiftExpenses",
        "WakalaShiftWalletBalances",
        "ProductBatches",
        "Sales",
        "Purchases",
        "Expenses",
        "StockAdjustments",
        "Shifts",
        "StockTransfers",
        "SaleItems",
        "SalePayments",
        "SaleTaxes",
        "PurchaseItems",
        "PurchaseTaxes",
        "StockCounts",
        "Quotations",
        "SaleReturns",
        "PurchaseReturns",
        "StockCountItems",
        "QuotationItems",
        "SaleReturnItems",
        "PurchaseReturnItems",
        "LoyaltyTransactions",
    ];

    /// <summary>
    /// Each entry ties a Name to its table, a Level, the permission checked for pushes, and the
    /// column that scopes rows. That column is company_uuid for Shops, the only level-0 entry, and
    /// shop_uuid for all others. PushPermission is CREATE_ plus the upper-cased Name, except
    /// ProductBatches, which reuses CREATE_PRODUCTS. DeviceToColumn maps payload keys to columns,
    /// and ColumnToDevice is its exact reverse in every entry, so phoneNumber becomes phone_number
    /// and back. Products keeps buyingPrice, retailPrice and wholesalePrice unchanged, and
    /// WakalaShiftExpenses maps at to expense_date. No map lists a row's own uuid or its scope
    /// column.
    /// </summary>
    public static IReadOnlyList<SyncEntity> All { get; } = [
        new() { Name = "Shops", Table = "shops", Level = 0, PushPermission = "CREATE_SHOPS", ScopeColumn = "company_uuid",
            DeviceToColumn = new Dictionary<string, string>(StringComparer.Ordinal)
            {
                ["name"] = "name",
                ["type"] = "type",
                ["logo"] = "logo",
                ["location"] = "location",
                ["phoneNumber"] = "phone_number",
                ["email"] = "email",
                ["taxNumber"] = "tax_number",
                ["receiptFooter"] = "receipt_footer",
                ["currency"] = "currency",
            },
            ColumnToDevice = new Dictionary<string, string>(StringComparer.Ordinal)
            {
                ["name"] = "name",
                ["type"] = "type",
                ["logo"] = "logo",
                ["location"] = "location",
                ["phone_number"] = "phoneNumber",
                ["email"] = "email",
                ["tax_number"] = "taxNumber",
                ["receipt_footer"] = "receiptFooter",
                ["currency"] = "currency",
            }
        },
        new() { Name = "ProductCategories", Table = "product_categories", Level = 1, PushPermission = "CREATE_PRODUCTCATEGORIES", ScopeColumn = "shop_uuid",
            DeviceToColumn = new Dictionary<string, string>(StringComparer.Ordinal)
            {
                ["name"] = "name",
                ["description"] = "description",
            },
            ColumnToDevice = new Dictionary<string, string>(StringComparer.Ordinal)
            {
                ["name"] = "name",
                ["description"] = "description",
            }
        },
        new() { Name = "ProductUnits", Table = "product_units", Level = 1, PushPermission = "CREATE_PRODUCTUNITS", ScopeColumn = "shop_uuid",
            DeviceToColumn = new Dictionary<string, string>(StringComparer.Ordinal)
            {
                ["name"] = "name",
                ["symbol"] = "symbol",
                ["type"] = "type",
                ["decimalAllowed"] = "decimal_allowed",
                ["active"] = "active",
            },
            ColumnToDevice = new Dictionary<string, string>(StringComparer.Ordinal)
            {
                ["name"] = "name",
                ["symbol"] = "symbol",
                ["type"] = "type",
                ["decimal_allowed"] = "decimalAllowed",
                ["active"] = "active",
            }
        },
        new() { Name = "ExpenseCategories", Table = "expense_categories", Level = 1, PushPermission = "CREATE_EXPENSECATEGORIES", ScopeColumn = "shop_uuid",
            DeviceToColumn = new Dictionary<string, string>(StringComparer.Ordinal)
            {
                ["name"] = "name",
                ["description"] = "description",
            },
            ColumnToDevice = new Dictionary<string, string>(StringComparer.Ordinal)
            {
                ["name"] = "name",
                ["description"] = "description",
            }
        },
        new() { Name = "PaymentMethods", Table = "payment_methods", Level = 1, PushPermission = "CREATE_PAYMENTMETHODS", ScopeColumn = "shop_uuid",
            DeviceToColumn = new Dictionary<string, string>(StringComparer.Ordinal)
            {
                ["name"] = "name",
                ["status"] = "status",
            },
            ColumnToDevice = new Dictionary<string, string>(StringComparer.Ordinal)
            {
                ["name"] = "name",
                ["status"] = "status",
            }
        },
        new() { Name = "Taxes", Table = "taxes", Level = 1, PushPermission = "CREATE_TAXES", ScopeColumn = "shop_uuid",
            DeviceToColumn = new Dictionary<string, string>(StringComparer.Ordinal)
            {
                ["name"] = "name",
                ["rate"] = "rate",
                ["isActive"] = "is_active",
            },
            ColumnToDevice = new Dictionary<string, string>(StringComparer.Ordinal)
            {
                ["name"] = "name",
                ["rate"] = "rate",
                ["is_active"] = "isActive",
            }
        },
        new() { Name = "WakalaWallets", Table = "wakala_wallets", Level = 1, PushPermission = "CREATE_WAKALAWALLETS", ScopeColumn = "shop_uuid",
            DeviceToColumn = new Dictionary<string, string>(StringComparer.Ordinal)
            {
                ["name"] = "name",
                ["active"] = "active",
            },
            ColumnToDevice = new Dictionary<string, string>(StringComparer.Ordinal)
            {
                ["name"] = "name",
                ["active"] = "active",
            }
        },
        new() { Name = "WakalaShifts", Table = "wakala_shifts", Level = 1, PushPermission = "CREATE_WAKALASHIFTS", ScopeColumn = "shop_uuid",
            DeviceToColumn = new Dictionary<string, string>(StringComparer.Ordinal)
            {
                ["employeeName"] = "employee_name",
                ["shiftLabel"] = "shift_label",
                ["status"] = "status",
                ["startedAt"] = "started_at",
                ["endedAt"] = "ended_at",
            },
            ColumnToDevice = new Dictionary<string, string>(StringComparer.Ordinal)
            {
                ["employee_name"] = "employeeName",
                ["shift_label"] = "shiftLabel",
                ["status"] = "status",
                ["started_at"] = "startedAt",
                ["ended_at"] = "endedAt",
            }
        },
        new() { Name = "Customers", Table = "customers", Level = 2, PushPermission = "CREATE_CUSTOMERS", ScopeColumn = "shop_uuid",
            DeviceToColumn = new Dictionary<string, string>(StringComparer.Ordinal)
            {
                ["name"] = "name",
                ["phone"] = "phone",
                ["email"] = "email",
                ["address"] = "address",
                ["loyaltyPoints"] = "loyalty_points",
            },
            ColumnToDevice = new Dictionary<string, string>(StringComparer.Ordinal)
            {
                ["name"] = "name",
                ["phone"] = "phone",
                ["email"] = "email",
                ["address"] = "address",
                ["loyalty_points"] = "loyaltyPoints",
            }
        },
        new() { Name = "Suppliers", Table = "suppliers", Level = 2, PushPermission = "CREATE_SUPPLIERS", ScopeColumn = "shop_uuid",
            DeviceToColumn = new Dictionary<string, string>(StringComparer.Ordinal)
            {
                ["name"] = "name",
                ["phone"] = "phone",
                ["email"] = "email",
                ["address"] = "address",
            },
            ColumnToDevice = new Dictionary<string, string>(StringComparer.Ordinal)
            {
                ["name"] = "name",
                ["phone"] = "phone",
                ["email"] = "email",
                ["address"] = "address",
            }
        },
        new() { Name = "Products", Table = "products", Level = 2, PushPermission = "CREATE_PRODUCTS", ScopeColumn = "shop_uuid",
            DeviceToColumn = new Dictionary<string, string>(StringComparer.Ordinal)
            {
                ["name"] = "name",
                ["buyingPrice"] = "buyingPrice",
                ["retailPrice"] = "retailPrice",
                ["wholesalePrice"] = "wholesalePrice",
                ["stock"] = "stock",
                ["tracksStock"] = "tracks_stock",
                ["tracksBatches"] = "tracks_batches",
                ["reorderLevel"] = "reorder_level",
                ["reorderQuantity"] = "reorder_quantity",
                ["unitUuid"] = "unit_uuid",
                ["portions"] = "portions",
                ["categoryUuid"] = "category_uuid",
                ["barcode"] = "barcode",
                ["expiryDate"] = "expiry_date",
                ["description"] = "description",
                ["image"] = "image",
            },
            ColumnToDevice = new Dictionary<string, string>(StringComparer.Ordinal)
            {
                ["name"] = "name",
                ["buyingPrice"] = "buyingPrice",
                ["retailPrice"] = "retailPrice",
                ["wholesalePrice"] = "wholesalePrice",
                ["stock"] = "stock",
                ["tracks_stock"] = "tracksStock",
                ["tracks_batches"] = "tracksBatches",
                ["reorder_level"] = "reorderLevel",
                ["reorder_quantity"] = "reorderQuantity",
                ["unit_uuid"] = "unitUuid",
                ["portions"] = "portions",
                ["category_uuid"] = "categoryUuid",
                ["barcode"] = "barcode",
                ["expiry_date"] = "expiryDate",
                ["description"] = "description",
                ["image"] = "image",
            }
        },
        new() { Name = "WakalaShiftExpenses", Table = "wakala_shift_expenses", Level = 2, PushPermission = "CREATE_WAKALASHIFTEXPENSES", ScopeColumn = "shop_uuid",
            DeviceToColumn = new Dictionary<string, string>(StringComparer.Ordinal)
            {
                ["shiftUuid"] = "shift_uuid",
                ["description"] = "description",
                ["category"] = "category",
                ["direction"] = "direction",
                ["paymentSource"] = "payment_source",
                ["amount"] = "amount",
                ["at"] = "expense_date",
            },
            ColumnToDevice = new Dictionary<string, string>(StringComparer.Ordinal)
            {
                ["shift_uuid"] = "shiftUuid",
                ["description"] = "description",
                ["category"] = "category",
                ["direction"] = "direction",
                ["payment_source"] = "paymentSource",
                ["amount"] = "amount",
                ["expense_date"] = "at",
            }
        },
        new() { Name = "WakalaShiftWalletBalances", Table = "wakala_shift_wallet_balances", Level = 2, PushPermission = "CREATE_WAKALASHIFTWALLETBALANCES", ScopeColumn = "shop_uuid",
            DeviceToColumn = new Dictionary<string, string>(StringComparer.Ordinal)
            {
                ["walletName"] = "wallet_name",
                ["opening"] = "opening",
                ["closing"] = "closing",
                ["shiftUuid"] = "shift_uuid",
                ["walletUuid"] = "wallet_uuid",
            },
            ColumnToDevice = new Dictionary<string, string>(StringComparer.Ordinal)
            {
                ["wallet_name"] = "walletName",
                ["opening"] = "opening",
                ["closing"] = "closing",
                ["shift_uuid"] = "shiftUuid",
                ["wallet_uuid"] = "walletUuid",
            }
        },
        new() { Name = "ProductBatches", Table = "product_batches", Level = 3, PushPermission = "CREATE_PRODUCTS", ScopeColumn = "shop_uuid",
            DeviceToColumn = new Dictionary<string, string>(StringComparer.Ordinal)
            {
                ["productUuid"] = "product_uuid",
                ["batchNumber"] = "batch_number",
                ["expiryDate"] = "expiry_date",
                ["quantity"] = "quantity",
                ["unitCost"] = "unit_cost",
                ["receivedAt"] = "received_at",
            },
            ColumnToDevice = new Dictionary<string, string>(StringComparer.Ordinal)
            {
                ["product_uuid"] = "productUuid",
                ["batch_number"] = "batchNumber",
                ["expiry_date"] = "expiryDate",
                ["quantity"] = "quantity",
                ["unit_cost"] = "unitCost",
                ["received_at"] = "receivedAt",
            }
        },
        new() { Name = "Sales", Table = "sales", Level = 3, PushPermission = "CREATE_SALES", ScopeColumn = "shop_uuid",
            DeviceToColumn = new Dictionary<string, string>(StringComparer.Ordinal)
            {
                ["saleName"] = "sale_name",
                ["paymentMethod"] = "payment_method",
                ["taxUuid"] = "tax_uuid",
                ["taxAmount"] = "tax_amount",
                ["totalAmount"] = "total_amount",
                ["discountAmount"] = "discount_amount",
                ["discountType"] = "discount_type",
                ["amountPaid"] = "amount_paid",
                ["amountDue"] = "amount_due",
                ["paymentStatus"] = "payment_status",
                ["customerUuid"] = "customer_uuid",
                ["saleStatus"] = "sale_status",
                ["cancelReason"] = "cancel_reason",
                ["cancelFee"] = "cancel_fee",
            },
            ColumnToDevice = new Dictionary<string, string>(StringComparer.Ordinal)
            {
                ["sale_name"] = "saleName",
                ["payment_method"] = "paymentMethod",
                ["tax_uuid"] = "taxUuid",
                ["tax_amount"] = "taxAmount",
                ["total_amount"] = "totalAmount",
                ["discount_amount"] = "discountAmount",
                ["discount_type"] = "discountType",
                ["amount_paid"] = "amountPaid",
                ["amount_due"] = "amountDue",
                ["payment_status"] = "paymentStatus",
                ["customer_uuid"] = "customerUuid",
                ["sale_status"] = "saleStatus",
                ["cancel_reason"] = "cancelReason",
                ["cancel_fee"] = "cancelFee",
            }
        },
        new() { Name = "Purchases", Table = "purchases", Level = 3, PushPermission = "CREATE_PURCHASES", ScopeColumn = "shop_uuid",
            DeviceToColumn = new Dictionary<string, string>(StringComparer.Ordinal)
            {
                ["purchaseName"] = "purchase_name",
                ["supplierUuid"] = "supplier_uuid",
                ["totalAmount"] = "total_amount",
                ["paidAmount"] = "paid_amount",
                ["paymentMethod"] = "payment_method",
                ["taxUuid"] = "tax_uuid",
                ["taxAmount"] = "tax_amount",
                ["purchaseStatus"] = "purchase_status",
                ["cancelReason"] = "cancel_reason",
                ["cancelFee"] = "cancel_fee",
                ["receipt"] = "receipt",
            },
            ColumnToDevice = new Dictionary<string, string>(StringComparer.Ordinal)
            {
                ["purchase_name"] = "purchaseName",
                ["supplier_uuid"] = "supplierUuid",
                ["total_amount"] = "totalAmount",
                ["paid_amount"] = "paidAmount",
                ["payment_method"] = "paymentMethod",
                ["tax_uuid"] = "taxUuid",
                ["tax_amount"] = "taxAmount",
                ["purchase_status"] = "purchaseStatus",
                ["cancel_reason"] = "cancelReason",
                ["cancel_fee"] = "cancelFee",
                ["receipt"] = "receipt",
            }
        },
        new() { Name = "Expenses", Table = "expenses", Level = 3, PushPermission = "CREATE_EXPENSES", ScopeColumn = "shop_uuid",
            DeviceToColumn = new Dictionary<string, string>(StringComparer.Ordinal)
            {
                ["name"] = "name",
                ["amount"] = "amount",
                ["expenseDate"] = "expense_date",
                ["notes"] = "notes",
                ["paymentMethod"] = "payment_method",
                ["receipt"] = "receipt",
                ["categoryUuid"] = "category_uuid",
            },
            ColumnToDevice = new Dictionary<string, string>(StringComparer.Ordinal)
            {
                ["name"] = "name",
                ["amount"] = "amount",
                ["expense_date"] = "expenseDate",
                ["notes"] = "notes",
                ["payment_method"] = "paymentMethod",
                ["receipt"] = "receipt",
                ["category_uuid"] = "categoryUuid",
            }
        },
        new() { Name = "StockAdjustments", Table = "stock_adjustments", Level = 3, PushPermission = "CREATE_STOCKADJUSTMENTS", ScopeColumn = "shop_uuid",
            DeviceToColumn = new Dictionary<string, string>(StringComparer.Ordinal)
            {
                ["productUuid"] = "product_uuid",
                ["previousQuantity"] = "previous_quantity",
                ["nextQuantity"] = "next_quantity",
                ["adjustmentType"] = "adjustment_type",
                ["transactionName"] = "transaction_name",
            },
            ColumnToDevice = new Dictionary<string, string>(StringComparer.Ordinal)
            {
                ["product_uuid"] = "productUuid",
                ["previous_quantity"] = "previousQuantity",
                ["next_quantity"] = "nextQuantity",
                ["adjustment_type"] = "adjustmentType",
                ["transaction_name"] = "transactionName",
            }
        },
        new() { Name = "Shifts", Table = "shifts", Level = 3, PushPermission = "CREATE_SHIFTS", ScopeColumn = "shop_uuid",
            DeviceToColumn = new Dictionary<string, string>(StringComparer.Ordinal)
            {
                ["userId"] = "user_id",
                ["staffName"] = "staff_name",
                ["openedAt"] = "opened_at",
                ["closedAt"] = "closed_at",
                ["openingFloat"] = "opening_float",
                ["closingCash"] = "closing_cash",
                ["status"] = "status",
                ["note"] = "note",
            },
            ColumnToDevice = new Dictionary<string, string>(StringComparer.Ordinal)
            {
                ["user_id"] = "userId",
                ["staff_name"] = "staffName",
                ["opened_at"] = "openedAt",
                ["closed_at"] = "closedAt",
                ["opening_float"] = "openingFloat",
                ["closing_cash"] = "closingCash",
                ["status"] = "status",
                ["note"] = "note",
            }
        },
        new() { Name = "StockTransfers", Table = "stock_transfers", Level = 3, PushPermission = "CREATE_STOCKTRANSFERS", ScopeColumn = "shop_uuid",
            DeviceToColumn = new Dictionary<string, string>(StringComparer.Ordinal)
            {
                ["toShopUuid"] = "to_shop_uuid",
                ["productUuid"] = "product_uuid",
                ["toProductUuid"] = "to_product_uuid",
                ["quantity"] = "quantity",
                ["transferredAt"] = "transferred_at",
                ["note"] = "note",
            },
            ColumnToDevice = new Dictionary<string, string>(StringComparer.Ordinal)
            {
                ["to_shop_uuid"] = "toShopUuid",
                ["product_uuid"] = "productUuid",
                ["to_product_uuid"] = "toProductUuid",
                ["quantity"] = "quantity",
                ["transferred_at"] = "transferredAt",
                ["note"] = "note",
            }
        },
        new() { Name = "SaleItems", Table = "sale_items", Level = 4, PushPermission = "CREATE_SALEITEMS", ScopeColumn = "shop_uuid",
            DeviceToColumn = new Dictionary<string, string>(StringComparer.Ordinal)
            {
                ["saleUuid"] = "sale_uuid",
                ["productUuid"] = "product_uuid",
                ["pricingType"] = "pricing_type",
                ["quantity"] = "quantity",
                ["price"] = "price",
                ["costPrice"] = "cost_price",
            },
            ColumnToDevice = new Dictionary<string, string>(StringComparer.Ordinal)
            {
                ["sale_uuid"] = "saleUuid",
                ["product_uuid"] = "productUuid",
                ["pricing_type"] = "pricingType",
                ["quantity"] = "quantity",
                ["price"] = "price",
                ["cost_price"] = "costPrice",
            }
        },
        new() { Name = "SalePayments", Table = "sale_payments", Level = 4, PushPermission = "CREATE_SALEPAYMENTS", ScopeColumn = "shop_uuid",
            DeviceToColumn = new Dictionary<string, string>(StringComparer.Ordinal)
            {
                ["saleUuid"] = "sale_uuid",
                ["paymentMethodUuid"] = "payment_method_uuid",
                ["paidAt"] = "paid_at",
                ["amount"] = "amount",
            },
            ColumnToDevice = new Dictionary<string, string>(StringComparer.Ordinal)
            {
                ["sale_uuid"] = "saleUuid",
                ["payment_method_uuid"] = "paymentMethodUuid",
                ["paid_at"] = "paidAt",
                ["amount"] = "amount",
            }
        },
        new() { Name = "SaleTaxes", Table = "sale_taxes", Level = 4, PushPermission = "CREATE_SALETAXES", ScopeColumn = "shop_uuid",
            DeviceToColumn = new Dictionary<string, string>(StringComparer.Ordinal)
            {
                ["saleUuid"] = "sale_uuid",
                ["taxUuid"] = "tax_uuid",
                ["name"] = "name",
                ["rate"] = "rate",
                ["amount"] = "amount",
            },
            ColumnToDevice = new Dictionary<string, string>(StringComparer.Ordinal)
            {
                ["sale_uuid"] = "saleUuid",
                ["tax_uuid"] = "taxUuid",
                ["name"] = "name",
                ["rate"] = "rate",
                ["amount"] = "amount",
            }
        },
        new() { Name = "PurchaseItems", Table = "purchase_items", Level = 4, PushPermission = "CREATE_PURCHASEITEMS", ScopeColumn = "shop_uuid",
            DeviceToColumn = new Dictionary<string, string>(StringComparer.Ordinal)
            {
                ["purchaseUuid"] = "purchase_uuid",
                ["productUuid"] = "product_uuid",
                ["batchUuid"] = "batch_uuid",
                ["quantity"] = "quantity",
                ["unitCost"] = "unit_cost",
            },
            ColumnToDevice = new Dictionary<string, string>(StringComparer.Ordinal)
            {
                ["purchase_uuid"] = "purchaseUuid",
                ["product_uuid"] = "productUuid",
                ["batch_uuid"] = "batchUuid",
                ["quantity"] = "quantity",
                ["unit_cost"] = "unitCost",
            }
        },
        new() { Name = "PurchaseTaxes", Table = "purchase_taxes", Level = 4, PushPermission = "CREATE_PURCHASETAXES", ScopeColumn = "shop_uuid",
            DeviceToColumn = new Dictionary<string, string>(StringComparer.Ordinal)
            {
                ["purchaseUuid"] = "purchase_uuid",
                ["taxUuid"] = "tax_uuid",
                ["name"] = "name",
                ["rate"] = "rate",
                ["amount"] = "amount",
            },
            ColumnToDevice = new Dictionary<string, string>(StringComparer.Ordinal)
            {
                ["purchase_uuid"] = "purchaseUuid",
                ["tax_uuid"] = "taxUuid",
                ["name"] = "name",
                ["rate"] = "rate",
                ["amount"] = "amount",
            }
        },
        new() { Name = "StockCounts", Table = "stock_counts", Level = 5, PushPermission = "CREATE_STOCKCOUNTS", ScopeColumn = "shop_uuid",
            DeviceToColumn = new Dictionary<string, string>(StringComparer.Ordinal)
            {
                ["reference"] = "reference",
                ["note"] = "note",
                ["countStatus"] = "count_status",
                ["countedAt"] = "counted_at",
            },
            ColumnToDevice = new Dictionary<string, string>(StringComparer.Ordinal)
            {
                ["reference"] = "reference",
                ["note"] = "note",
                ["count_status"] = "countStatus",
                ["counted_at"] = "countedAt",
            }
        },
        new() { Name = "Quotations", Table = "quotations", Level = 5, PushPermission = "CREATE_QUOTATIONS", ScopeColumn = "shop_uuid",
            DeviceToColumn = new Dictionary<string, string>(StringComparer.Ordinal)
            {
                ["customerUuid"] = "customer_uuid",
                ["reference"] = "reference",
                ["totalAmount"] = "total_amount",
                ["discountAmount"] = "discount_amount",
                ["note"] = "note",
                ["quoteStatus"] = "quote_status",
                ["validUntil"] = "valid_until",
                ["saleUuid"] = "sale_uuid",
            },
            ColumnToDevice = new Dictionary<string, string>(StringComparer.Ordinal)
            {
                ["customer_uuid"] = "customerUuid",
                ["reference"] = "reference",
                ["total_amount"] = "totalAmount",
                ["discount_amount"] = "discountAmount",
                ["note"] = "note",
                ["quote_status"] = "quoteStatus",
                ["valid_until"] = "validUntil",
                ["sale_uuid"] = "saleUuid",
            }
        },
        new() { Name = "SaleReturns", Table = "sale_returns", Level = 5, PushPermission = "CREATE_SALERETURNS", ScopeColumn = "shop_uuid",
            DeviceToColumn = new Dictionary<string, string>(StringComparer.Ordinal)
            {
                ["returnName"] = "return_name",
                ["customerUuid"] = "customer_uuid",
                ["totalRefund"] = "total_refund",
                ["paymentMethod"] = "payment_method",
                ["reason"] = "reason",
                ["returnStatus"] = "return_status",
                ["cancelReason"] = "cancel_reason",
            },
            ColumnToDevice = new Dictionary<string, string>(StringComparer.Ordinal)
            {
                ["return_name"] = "returnName",
                ["customer_uuid"] = "customerUuid",
                ["total_refund"] = "totalRefund",
                ["payment_method"] = "paymentMethod",
                ["reason"] = "reason",
                ["return_status"] = "returnStatus",
                ["cancel_reason"] = "cancelReason",
            }
        },
        new() { Name = "PurchaseReturns", Table = "purchase_returns", Level = 5, PushPermission = "CREATE_PURCHASERETURNS", ScopeColumn = "shop_uuid",
            DeviceToColumn = new Dictionary<string, string>(StringComparer.Ordinal)
            {
                ["returnName"] = "return_name",
                ["supplierUuid"] = "supplier_uuid",
                ["purchaseUuid"] = "purchase_uuid",
                ["totalRefund"] = "total_refund",
                ["paymentMethod"] = "payment_method",
                ["reason"] = "reason",
                ["returnStatus"] = "return_status",
                ["cancelReason"] = "cancel_reason",
            },
            ColumnToDevice = new Dictionary<string, string>(StringComparer.Ordinal)
            {
                ["return_name"] = "returnName",
                ["supplier_uuid"] = "supplierUuid",
                ["purchase_uuid"] = "purchaseUuid",
                ["total_refund"] = "totalRefund",
                ["payment_method"] = "paymentMethod",
                ["reason"] = "reason",
                ["return_status"] = "returnStatus",
                ["cancel_reason"] = "cancelReason",
            }
        },
        new() { Name = "StockCountItems", Table = "stock_count_items", Level = 6, PushPermission = "CREATE_STOCKCOUNTITEMS", ScopeColumn = "shop_uuid",
            DeviceToColumn = new Dictionary<string, string>(StringComparer.Ordinal)
            {
                ["countUuid"] = "count_uuid",
                ["productUuid"] = "product_uuid",
                ["expectedQuantity"] = "expected_quantity",
                ["countedQuantity"] = "counted_quantity",
                ["reason"] = "reason",
                ["unitCost"] = "unit_cost",
            },
            ColumnToDevice = new Dictionary<string, string>(StringComparer.Ordinal)
            {
                ["count_uuid"] = "countUuid",
                ["product_uuid"] = "productUuid",
                ["expected_quantity"] = "expectedQuantity",
                ["counted_quantity"] = "countedQuantity",
                ["reason"] = "reason",
                ["unit_cost"] = "unitCost",
            }
        },
        new() { Name = "QuotationItems", Table = "quotation_items", Level = 6, PushPermission = "CREATE_QUOTATIONITEMS", ScopeColumn = "shop_uuid",
            DeviceToColumn = new Dictionary<string, string>(StringComparer.Ordinal)
            {
                ["quoteUuid"] = "quote_uuid",
                ["productUuid"] = "product_uuid",
                ["quantity"] = "quantity",
                ["unitPrice"] = "unit_price",
            },
            ColumnToDevice = new Dictionary<string, string>(StringComparer.Ordinal)
            {
                ["quote_uuid"] = "quoteUuid",
                ["product_uuid"] = "productUuid",
                ["quantity"] = "quantity",
                ["unit_price"] = "unitPrice",
            }
        },
        new() { Name = "SaleReturnItems", Table = "sale_return_items", Level = 6, PushPermission = "CREATE_SALERETURNITEMS", ScopeColumn = "shop_uuid",
            DeviceToColumn = new Dictionary<string, string>(StringComparer.Ordinal)
            {
                ["returnUuid"] = "return_uuid",
                ["productUuid"] = "product_uuid",
                ["quantity"] = "quantity",
            },
            ColumnToDevice = new Dictionary<string, string>(StringComparer.Ordinal)
            {
                ["return_uuid"] = "returnUuid",
                ["product_uuid"] = "productUuid",
                ["quantity"] = "quantity",
            }
        },
        new() { Name = "PurchaseReturnItems", Table = "purchase_return_items", Level = 6, PushPermission = "CREATE_PURCHASERETURNITEMS", ScopeColumn = "shop_uuid",
            DeviceToColumn = new Dictionary<string, string>(StringComparer.Ordinal)
            {
                ["returnUuid"] = "return_uuid",
                ["productUuid"] = "product_uuid",
                ["quantity"] = "quantity",
                ["unitCost"] = "unit_cost",
            },
            ColumnToDevice = new Dictionary<string, string>(StringComparer.Ordinal)
            {
                ["return_uuid"] = "returnUuid",
                ["product_uuid"] = "productUuid",
                ["quantity"] = "quantity",
                ["unit_cost"] = "unitCost",
            }
        },
        new() { Name = "LoyaltyTransactions", Table = "loyalty_transactions", Level = 6, PushPermission = "CREATE_LOYALTYTRANSACTIONS", ScopeColumn = "shop_uuid",
            DeviceToColumn = new Dictionary<string, string>(StringComparer.Ordinal)
            {
                ["customerUuid"] = "customer_uuid",
                ["saleUuid"] = "sale_uuid",
                ["points"] = "points",
                ["type"] = "type",
                ["note"] = "note",
            },
            ColumnToDevice = new Dictionary<string, string>(StringComparer.Ordinal)
            {
                ["customer_uuid"] = "customerUuid",
                ["sale_uuid"] = "saleUuid",
                ["points"] = "points",
                ["type"] = "type",
                ["note"] = "note",
            }
        },
    ];

    /// <summary>
    /// Built once from All. ToDictionary throws on a duplicate or null Name, which aborts static
    /// initialization, so every Name in All must be unique and non-null. With the ordinal comparer,
    /// looking up "Sales" finds the entry, while "sales" or "SALES" does not. Table names are not
    /// keys here, so a lookup by "sale_items" fails even though SaleItems exists.
    /// </summary>
    public static IReadOnlyDictionary<string, SyncEntity> ByName { get; } =
        All.ToDictionary(entity => entity.Name, StringComparer.Ordinal);

    /// <summary>
    /// A non-throwing check for names that may be unknown. Has("Products") is true, while
    /// Has("products") and Has("Product") are false. A null name is still rejected, because the
    /// Dictionary built by ToDictionary throws ArgumentNullException for a null key.
    /// </summary>
    public static bool Has(string name) => ByName.ContainsKey(name);

    /// <summary>
    /// A throwing lookup for names that are expected to exist. Calling Has and then Get looks the
    /// name up twice, so Get alone is the better fit when an unknown name is an error. The message
    /// wraps the name in brackets so stray whitespace stays visible: Get("Sale ") reports "Unknown
    /// sync entity: [Sale ]". A null name throws ArgumentNullException from TryGetValue before the
    /// KeyNotFoundException branch is reached.
    /// </summary>
    public static SyncEntity Get(string name) =>
        ByName.TryGetValue(name, out var entity)
            ? entity
            : throw new KeyNotFoundException($"Unknown sync entity: [{name}]");
}
