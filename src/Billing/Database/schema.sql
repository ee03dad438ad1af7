-- Billing schema (PostgreSQL). Idempotent: safe to load again.
SET client_min_messages = warning;
-- Convention: the key column of a table is <Table>Key; key 1 is the "none" row; real rows use keys above 1.
-- Enumerated values are stored as their names (e.g. TransactionType 'Payment').

CREATE TABLE IF NOT EXISTS Account (
	AccountKey int PRIMARY KEY,
	Number varchar(30) NOT NULL DEFAULT '',
	Status varchar(20) NOT NULL DEFAULT 'Active',           -- AccountStatus: Active, Closed, Destroyed
	OnBudgetBilling boolean NOT NULL DEFAULT false,
	IsAccountOnDirectDebit boolean NOT NULL DEFAULT false,
	UnpaidDepositDemand numeric(12,2) NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS LineItemSetup (
	LineItemSetupKey int PRIMARY KEY,
	Code varchar(30) NOT NULL DEFAULT '',
	Description varchar(100) NOT NULL DEFAULT '',
	TypeIndicator varchar(30) NOT NULL DEFAULT 'Service',  -- LineItemSetupTypeIndicator
	PenaltyCode varchar(30) NOT NULL DEFAULT ''              -- blank: the line item is never penalized
);

CREATE TABLE IF NOT EXISTS BillType (
	BillTypeKey int PRIMARY KEY,
	BillType varchar(50) NOT NULL DEFAULT '',
	BillingFamily varchar(10) NOT NULL DEFAULT 'None',      -- BillingFamily: None, C
	ViewBillImageHandlerKey int NOT NULL DEFAULT 1,           -- event that builds the bill image; 1: none
	DiscountPenaltyLineItemSetupKey int NOT NULL DEFAULT 1,
	CorrespondenceProcessSetupKey int NOT NULL DEFAULT 1      -- above 1: bill images come from CorrespondenceOutput
);

CREATE TABLE IF NOT EXISTS BillRun (
	BillRunKey int PRIMARY KEY,
	BillTypeKey int NOT NULL DEFAULT 1,
	RunType varchar(10) NOT NULL DEFAULT 'None'              -- BillRunType: None, C (cycle)
);

CREATE TABLE IF NOT EXISTS BillRunActivity (
	BillRunActivityKey int PRIMARY KEY,
	BillRunKey int NOT NULL DEFAULT 1,
	ActivityType varchar(20) NOT NULL DEFAULT 'Bill',        -- BillRunActivityType
	StartDateTime timestamp
);

CREATE TABLE IF NOT EXISTS Bill (
	BillKey int PRIMARY KEY,
	BillNumber varchar(30) NOT NULL DEFAULT '',
	AccountKey int NOT NULL DEFAULT 1,
	BillTypeKey int NOT NULL DEFAULT 1,
	BillRunKey int NOT NULL DEFAULT 1,
	DirectDebitRunKey int NOT NULL DEFAULT 1,                -- above 1: on direct debit
	BudgetBillingPlanKey int NOT NULL DEFAULT 1,             -- above 1: on budget billing
	CorrespondenceKey int NOT NULL DEFAULT 1,                -- the bill's output in CorrespondenceOutput
	Collections int NOT NULL DEFAULT 1,                      -- collection case; 1: none
	Lien int NOT NULL DEFAULT 1,                             -- lien; 1: none
	IsPosted boolean NOT NULL DEFAULT false,
	IsPaid boolean NOT NULL DEFAULT false,
	IsReversed boolean NOT NULL DEFAULT false,
	IsEstimated boolean NOT NULL DEFAULT false,
	IsFinalBill boolean NOT NULL DEFAULT false,
	BillDate timestamp,
	DueDate timestamp,
	DelinquentDate timestamp,
	PaidDateTime timestamp,
	BillingPeriodFromDate timestamp,
	BillingPeriodToDate timestamp,
	DiscountExpireDate timestamp,
	DeferredPenaltyDate timestamp,
	ExtractDate timestamp,
	BillTo varchar(100) NOT NULL DEFAULT '',
	AddressLine1 varchar(100) NOT NULL DEFAULT '',
	City varchar(50) NOT NULL DEFAULT '',
	State varchar(30) NOT NULL DEFAULT '',
	PostalCode varchar(20) NOT NULL DEFAULT '',
	BillAmount numeric(12,2) NOT NULL DEFAULT 0,             -- the sum of the line item amounts
	ArrangementPaymentAmount numeric(12,2) NOT NULL DEFAULT 0,
	CollectionsBalance numeric(12,2) NOT NULL DEFAULT 0,
	LienAmount numeric(12,2) NOT NULL DEFAULT 0,
	DiscountExpireAmount numeric(12,2) NOT NULL DEFAULT 0,
	DeferredPenaltyAmount numeric(12,2) NOT NULL DEFAULT 0,
	BudgetedAmount numeric(12,2) NOT NULL DEFAULT 0,
	BudgetedActualAmount numeric(12,2) NOT NULL DEFAULT 0,
	DelinquentBalance numeric(12,2) NOT NULL DEFAULT 0,      -- balances printed on the bill
	PenaltyBalance numeric(12,2) NOT NULL DEFAULT 0,
	AdjustmentBalance numeric(12,2) NOT NULL DEFAULT 0,
	OverpaymentBalance numeric(12,2) NOT NULL DEFAULT 0,
	DepositDueAmount numeric(12,2) NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS LineItem (
	LineItemKey int PRIMARY KEY,
	BillKey int NOT NULL DEFAULT 1,
	LineItemSetupKey int NOT NULL DEFAULT 1,
	LineItemAmount numeric(12,2) NOT NULL DEFAULT 0,
	Penalty numeric(12,2) NOT NULL DEFAULT 0,                -- penalty assessed on the line item
	PenaltyDate timestamp,
	IsFullyPenalized boolean NOT NULL DEFAULT false,
	PendingStatus varchar(20) NOT NULL DEFAULT 'Active'      -- LineItemPendingStatus: Active, Disputed
);

CREATE TABLE IF NOT EXISTS Employee (
	EmployeeKey int PRIMARY KEY,
	EmployeeID varchar(30) NOT NULL DEFAULT '',
	FirstName varchar(50) NOT NULL DEFAULT '',
	LastName varchar(50) NOT NULL DEFAULT ''
);

CREATE TABLE IF NOT EXISTS PaymentBatch (
	PaymentBatchKey int PRIMARY KEY,
	Number varchar(30) NOT NULL DEFAULT '',
	PostedDateTime timestamp
);

CREATE TABLE IF NOT EXISTS Resolution (
	ResolutionKey int PRIMARY KEY,
	Code varchar(30) NOT NULL DEFAULT ''
);

CREATE TABLE IF NOT EXISTS Payment (
	PaymentKey int PRIMARY KEY,
	PaymentBatchKey int NOT NULL DEFAULT 1,
	TraceNumber int NOT NULL DEFAULT 0,
	PaymentDate timestamp,
	PaymentType varchar(30) NOT NULL DEFAULT '',             -- e.g. CASH, CHECK, DIRECT DEBIT
	Status varchar(20) NOT NULL DEFAULT 'APPLIED',           -- APPLIED or REVERSED
	PaidBy varchar(100) NOT NULL DEFAULT '',
	TransactionAmount numeric(12,2) NOT NULL DEFAULT 0,
	ResolvedDateTime timestamp,                              -- when it was reversed
	ResolutionKey int NOT NULL DEFAULT 1                     -- why it was reversed
);

CREATE TABLE IF NOT EXISTS Adjustment (
	AdjustmentKey int PRIMARY KEY,
	AdjustmentDate timestamp,
	Reason varchar(100) NOT NULL DEFAULT '',
	Amount numeric(12,2) NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS DepositAdjustment (
	DepositAdjustmentKey int PRIMARY KEY,
	AdjustmentDate timestamp,
	Reason varchar(100) NOT NULL DEFAULT '',
	Amount numeric(12,2) NOT NULL DEFAULT 0
);

-- Ledger of the line items that are not deposit-side (see DepositTransaction). Amounts owed are positive:
-- a charge (LineItem/Transaction) is positive, payments and credit adjustments are negative.
CREATE TABLE IF NOT EXISTS AccountTransaction (
	AccountTransactionKey int PRIMARY KEY,                   -- the transaction number
	LineItemKey int NOT NULL DEFAULT 1,
	PaymentKey int NOT NULL DEFAULT 1,
	AdjustmentKey int NOT NULL DEFAULT 1,
	ReferenceTransactionKey int NOT NULL DEFAULT 1,
	TransactionType varchar(20) NOT NULL DEFAULT 'LineItem', -- TransactionType: LineItem, Payment, Adjustment, Rebate
	TransactionDesignator varchar(20) NOT NULL DEFAULT 'Transaction', -- Transaction, Reverse
	IsPenalty boolean NOT NULL DEFAULT false,                -- applies to the penalty rather than the principal
	Amount numeric(12,2) NOT NULL DEFAULT 0,
	TransactionDateTime timestamp,
	TransactionByKey int NOT NULL DEFAULT 1                  -- Employee
);

-- Ledger of the line items whose setup type is Deposit, UtilityServiceDemand, UtilityServiceService or
-- EarlyPaymentDiscount. Payments are positive; adjustments and reversals are negative.
CREATE TABLE IF NOT EXISTS DepositTransaction (
	DepositTransactionKey int PRIMARY KEY,                   -- the transaction number
	LineItemKey int NOT NULL DEFAULT 1,
	PaymentKey int NOT NULL DEFAULT 1,
	DepositAdjustmentKey int NOT NULL DEFAULT 1,
	TransactionType varchar(20) NOT NULL DEFAULT 'LineItem',
	TransactionDesignator varchar(20) NOT NULL DEFAULT 'Transaction',
	TransactionAmount numeric(12,2) NOT NULL DEFAULT 0,
	TransactionDateTime timestamp,
	TransactionByKey int NOT NULL DEFAULT 1
);

CREATE TABLE IF NOT EXISTS DisputeCode (
	DisputeCodeKey int PRIMARY KEY,
	Code varchar(30) NOT NULL DEFAULT ''
);

-- A dispute of a whole bill has PaymentKey 1; a payment's dispute names the payment.
CREATE TABLE IF NOT EXISTS Dispute (
	DisputeKey int PRIMARY KEY,
	BillKey int NOT NULL DEFAULT 1,
	PaymentKey int NOT NULL DEFAULT 1,
	DisputeCodeKey int NOT NULL DEFAULT 1,
	DisputeDateTime timestamp,
	AssignedToKey int NOT NULL DEFAULT 1,                    -- Employee
	AssignedDateTime timestamp,
	ResolvedDateTime timestamp                               -- null while unresolved
);

CREATE TABLE IF NOT EXISTS Message (
	MessageKey int PRIMARY KEY,
	Code varchar(30) NOT NULL DEFAULT '',
	Text varchar(1000) NOT NULL DEFAULT ''
);

CREATE TABLE IF NOT EXISTS BillMessages (
	BillMessagesKey int PRIMARY KEY,
	BillKey int NOT NULL DEFAULT 1,
	MessageKey int NOT NULL DEFAULT 1
);

CREATE TABLE IF NOT EXISTS Setting (
	SettingKey int PRIMARY KEY,
	Name varchar(100) NOT NULL UNIQUE,
	Value varchar(100) NOT NULL DEFAULT ''
);

CREATE TABLE IF NOT EXISTS UserAccess (
	UserName varchar(50) NOT NULL,
	AccessId int NOT NULL,
	PRIMARY KEY (UserName, AccessId)
);

CREATE TABLE IF NOT EXISTS CorrespondenceOutput (
	CorrespondenceKey int PRIMARY KEY,
	ContentType varchar(100) NOT NULL DEFAULT '',
	Data bytea
);

-- The "none" rows.
INSERT INTO Account (AccountKey) VALUES (1) ON CONFLICT DO NOTHING;
INSERT INTO LineItemSetup (LineItemSetupKey) VALUES (1) ON CONFLICT DO NOTHING;
INSERT INTO BillType (BillTypeKey) VALUES (1) ON CONFLICT DO NOTHING;
INSERT INTO BillRun (BillRunKey) VALUES (1) ON CONFLICT DO NOTHING;
INSERT INTO BillRunActivity (BillRunActivityKey) VALUES (1) ON CONFLICT DO NOTHING;
INSERT INTO Bill (BillKey) VALUES (1) ON CONFLICT DO NOTHING;
INSERT INTO LineItem (LineItemKey) VALUES (1) ON CONFLICT DO NOTHING;
INSERT INTO Employee (EmployeeKey) VALUES (1) ON CONFLICT DO NOTHING;
INSERT INTO PaymentBatch (PaymentBatchKey) VALUES (1) ON CONFLICT DO NOTHING;
INSERT INTO Resolution (ResolutionKey) VALUES (1) ON CONFLICT DO NOTHING;
INSERT INTO Payment (PaymentKey) VALUES (1) ON CONFLICT DO NOTHING;
INSERT INTO Adjustment (AdjustmentKey) VALUES (1) ON CONFLICT DO NOTHING;
INSERT INTO DepositAdjustment (DepositAdjustmentKey) VALUES (1) ON CONFLICT DO NOTHING;
INSERT INTO AccountTransaction (AccountTransactionKey) VALUES (1) ON CONFLICT DO NOTHING;
INSERT INTO DepositTransaction (DepositTransactionKey) VALUES (1) ON CONFLICT DO NOTHING;
INSERT INTO DisputeCode (DisputeCodeKey) VALUES (1) ON CONFLICT DO NOTHING;
INSERT INTO Dispute (DisputeKey) VALUES (1) ON CONFLICT DO NOTHING;
INSERT INTO Message (MessageKey) VALUES (1) ON CONFLICT DO NOTHING;
INSERT INTO BillMessages (BillMessagesKey) VALUES (1) ON CONFLICT DO NOTHING;
INSERT INTO Setting (SettingKey, Name) VALUES (1, '') ON CONFLICT DO NOTHING;
INSERT INTO CorrespondenceOutput (CorrespondenceKey, Data) VALUES (1, '') ON CONFLICT DO NOTHING;

-- Settings: what turning a budget-billed line item's pending state into Disputed does (Allow, Warning,
-- Disallow), and the feature switches (true or false).
INSERT INTO Setting (SettingKey, Name, Value) VALUES
	(2, 'BudgetBillingPendingStateAction.Disputed', 'Warning'),
	(3, 'FeatureSwitch.BudgetBilling', 'true')
ON CONFLICT DO NOTHING;

-- Access rights of the signed-in user: lookup, view, reverse, adjust to zero, penalize, project penalty,
-- write off, waive penalty.
INSERT INTO UserAccess (UserName, AccessId) VALUES
	('clerk', 8476), ('clerk', 8468), ('clerk', 29083), ('clerk', 42602),
	('clerk', 12262), ('clerk', 35652), ('clerk', 34802), ('clerk', 40334)
ON CONFLICT DO NOTHING;
