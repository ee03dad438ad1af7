-- Test bills, in every state the viewer shows. Loaded again before each test class: rows with keys of 100 and above are replaced.
DELETE FROM BillMessages WHERE BillMessagesKey >= 100; DELETE FROM Message WHERE MessageKey >= 100;
DELETE FROM Dispute WHERE DisputeKey >= 100; DELETE FROM DisputeCode WHERE DisputeCodeKey >= 100;
DELETE FROM AccountTransaction WHERE AccountTransactionKey >= 100; DELETE FROM DepositTransaction WHERE DepositTransactionKey >= 100;
DELETE FROM Adjustment WHERE AdjustmentKey >= 100; DELETE FROM DepositAdjustment WHERE DepositAdjustmentKey >= 100;
DELETE FROM Payment WHERE PaymentKey >= 100; DELETE FROM PaymentBatch WHERE PaymentBatchKey >= 100; DELETE FROM Resolution WHERE ResolutionKey >= 100;
DELETE FROM LineItem WHERE LineItemKey >= 100; DELETE FROM Bill WHERE BillKey >= 100; DELETE FROM BillRunActivity WHERE BillRunActivityKey >= 100;
DELETE FROM BillRun WHERE BillRunKey >= 100; DELETE FROM BillType WHERE BillTypeKey >= 100; DELETE FROM LineItemSetup WHERE LineItemSetupKey >= 100;
DELETE FROM Account WHERE AccountKey >= 100; DELETE FROM Employee WHERE EmployeeKey >= 100; DELETE FROM CorrespondenceOutput WHERE CorrespondenceKey >= 100;
UPDATE Setting SET Value = 'Warning' WHERE Name = 'BudgetBillingPendingStateAction.Disputed';
INSERT INTO UserAccess VALUES ('clerk', 8468) ON CONFLICT DO NOTHING;

INSERT INTO Account (AccountKey, Number, OnBudgetBilling, IsAccountOnDirectDebit) VALUES
	(101, 'A-101', false, false), (102, 'A-102', true, false), (103, 'A-103', false, true), (104, 'A-104', false, false),
	(105, 'A-105', false, false), (106, 'A-106', false, false), (107, 'A-107', false, false);
INSERT INTO LineItemSetup (LineItemSetupKey, Code, Description, TypeIndicator, PenaltyCode) VALUES
	(101, 'WATER', 'Water service', 'Service', 'PEN'), (102, 'SEWER', 'Sewer service', 'Service', ''), (103, 'DEP', 'Deposit', 'Deposit', '');
INSERT INTO BillType (BillTypeKey, BillType, BillingFamily, CorrespondenceProcessSetupKey) VALUES (101, 'Residential', 'C', 2);
INSERT INTO BillRun (BillRunKey, BillTypeKey, RunType) VALUES (101, 101, 'C');
INSERT INTO BillRunActivity (BillRunActivityKey, BillRunKey, ActivityType, StartDateTime) VALUES
	(101, 101, 'Bill', '2026-11-01 08:00'), (102, 101, 'Bill', '2026-11-05 08:00');
INSERT INTO Employee (EmployeeKey, EmployeeID, FirstName, LastName) VALUES (101, 'EMP7', 'Pat', 'Smith');
INSERT INTO CorrespondenceOutput VALUES (101, 'text/html', convert_to('<html>Bill B-101</html>', 'UTF8'));

-- d(n): n days from today at the end of the day, as the viewer stores due and delinquent dates.
INSERT INTO Bill (BillKey, BillNumber, AccountKey, BillTypeKey, BillRunKey, DirectDebitRunKey, BudgetBillingPlanKey, CorrespondenceKey,
	IsPosted, IsPaid, IsReversed, BillDate, DueDate, DelinquentDate, PaidDateTime, ExtractDate, BillTo, AddressLine1, City, State, PostalCode,
	BillAmount, BudgetedAmount, BudgetedActualAmount) VALUES
	(101, 'B-101', 101, 101, 101, 1, 1, 101, true, false, false, CURRENT_DATE - 20, CURRENT_DATE + 10 + time '23:59:59', CURRENT_DATE + 20 + time '23:59:59',
		NULL, NULL, 'Jane Doe', '1 Main St', 'Springfield', 'IL', '62701', 190, 0, 0),
	(102, 'B-102', 101, 101, 101, 1, 1, 1, true, true, false, CURRENT_DATE - 50, CURRENT_DATE - 20 + time '23:59:59', CURRENT_DATE - 10 + time '23:59:59',
		CURRENT_DATE - 25, NULL, 'Jane Doe', '1 Main St', 'Springfield', 'IL', '62701', 80, 0, 0),
	(103, 'B-103', 102, 101, 101, 1, 101, 1, true, false, false, CURRENT_DATE - 5, CURRENT_DATE + 15 + time '23:59:59', CURRENT_DATE + 25 + time '23:59:59',
		NULL, NULL, '', '', '', '', '', 120, 100, 90),
	(104, 'B-104', 103, 101, 101, 101, 1, 1, true, true, false, CURRENT_DATE - 30, CURRENT_DATE - 2 + time '23:59:59', CURRENT_DATE + 8 + time '23:59:59',
		CURRENT_DATE - 3, CURRENT_DATE - 3, 'Lee Roe', '9 Oak Ave', 'Dayton', 'OH', '45402', 75, 0, 0),
	(105, 'B-105', 104, 101, 101, 1, 1, 1, true, false, false, CURRENT_DATE - 40, CURRENT_DATE - 10 + time '23:59:59', CURRENT_DATE - 1 + time '23:59:59',
		NULL, NULL, '', '', '', '', '', 50, 0, 0),
	(106, 'B-106', 105, 101, 101, 1, 1, 1, true, false, false, CURRENT_DATE - 5, CURRENT_DATE + 20 + time '23:59:59', CURRENT_DATE + 30 + time '23:59:59',
		NULL, NULL, '', '', '', '', '', 100, 0, 0),
	(107, 'B-107', 106, 101, 101, 1, 1, 1, true, false, false, CURRENT_DATE - 5, CURRENT_DATE + 30 + time '23:59:59', CURRENT_DATE + 30 + time '23:59:59',
		NULL, NULL, '', '', '', '', '', 30, 0, 0),
	(108, 'B-108', 107, 101, 101, 1, 1, 1, true, false, true, CURRENT_DATE - 5, CURRENT_DATE + 30 + time '23:59:59', CURRENT_DATE + 40 + time '23:59:59',
		NULL, NULL, '', '', '', '', '', 30, 0, 0);

INSERT INTO LineItem (LineItemKey, BillKey, LineItemSetupKey, LineItemAmount, PendingStatus) VALUES
	(101, 101, 101, 100, 'Active'), (102, 101, 102, 50, 'Active'), (103, 101, 103, 40, 'Active'), (104, 102, 101, 80, 'Active'),
	(105, 103, 101, 100, 'Active'), (106, 103, 102, 20, 'Disputed'), (107, 104, 101, 75, 'Active'), (108, 105, 101, 50, 'Active'),
	(109, 106, 101, 100, 'Active'), (110, 107, 101, 30, 'Active'), (111, 108, 101, 30, 'Active');
UPDATE LineItem SET Penalty = 5 WHERE LineItemKey = 108;

INSERT INTO PaymentBatch (PaymentBatchKey, Number, PostedDateTime) VALUES (101, 'B100', CURRENT_DATE - 12), (102, 'DD55', CURRENT_DATE - 3);
INSERT INTO Resolution (ResolutionKey, Code) VALUES (101, 'NSF');
INSERT INTO Payment (PaymentKey, PaymentBatchKey, TraceNumber, PaymentDate, PaymentType, Status, PaidBy, TransactionAmount, ResolvedDateTime, ResolutionKey) VALUES
	(101, 101, 7, CURRENT_DATE - 12, 'CASH', 'APPLIED', 'Jane Doe', 60, NULL, 1),
	(102, 101, 8, CURRENT_DATE - 12, 'CHECK', 'APPLIED', 'Jane Doe', 15, NULL, 1),
	(103, 101, 9, CURRENT_DATE - 26, 'CASH', 'APPLIED', 'Jane Doe', 80, NULL, 1),
	(104, 102, 12, CURRENT_DATE - 3, 'DIRECT DEBIT', 'APPLIED', 'Lee Roe', 75, NULL, 1),
	(105, 101, 10, CURRENT_DATE - 8, 'CHECK', 'REVERSED', 'Pat Moe', 50, CURRENT_DATE - 6, 101),
	(106, 101, 11, CURRENT_DATE - 2, 'CASH', 'APPLIED', 'Kim Poe', 99.50, NULL, 1);
INSERT INTO Adjustment (AdjustmentKey, AdjustmentDate, Reason, Amount) VALUES (101, CURRENT_DATE - 9, 'Leak credit', 10);
INSERT INTO DepositAdjustment (DepositAdjustmentKey, AdjustmentDate, Reason, Amount) VALUES (101, CURRENT_DATE - 7, 'Deposit refund', 15);

-- Account ledger: charges positive, payments and credits negative; the deposit ledger: payments positive, adjustments negative.
INSERT INTO AccountTransaction (AccountTransactionKey, LineItemKey, PaymentKey, AdjustmentKey, TransactionType, TransactionDesignator, Amount, TransactionDateTime, TransactionByKey) VALUES
	(101, 101, 1, 1, 'LineItem', 'Transaction', 100, CURRENT_DATE - 20, 101), (102, 102, 1, 1, 'LineItem', 'Transaction', 50, CURRENT_DATE - 20, 101),
	(103, 101, 101, 1, 'Payment', 'Transaction', -60, CURRENT_DATE - 12, 101), (104, 102, 1, 101, 'Adjustment', 'Transaction', -10, CURRENT_DATE - 9, 101),
	(105, 104, 1, 1, 'LineItem', 'Transaction', 80, CURRENT_DATE - 50, 101), (106, 104, 103, 1, 'Payment', 'Transaction', -80, CURRENT_DATE - 26, 101),
	(107, 105, 1, 1, 'LineItem', 'Transaction', 100, CURRENT_DATE - 5, 101), (108, 106, 1, 1, 'LineItem', 'Transaction', 20, CURRENT_DATE - 5, 101),
	(109, 107, 1, 1, 'LineItem', 'Transaction', 75, CURRENT_DATE - 30, 101), (110, 107, 104, 1, 'Payment', 'Transaction', -75, CURRENT_DATE - 3, 101),
	(111, 108, 1, 1, 'LineItem', 'Transaction', 50, CURRENT_DATE - 40, 101), (112, 108, 105, 1, 'Payment', 'Transaction', -50, CURRENT_DATE - 8, 101),
	(113, 108, 105, 1, 'Payment', 'Reverse', 50, CURRENT_DATE - 6, 101), (114, 109, 1, 1, 'LineItem', 'Transaction', 100, CURRENT_DATE - 5, 101),
	(115, 109, 106, 1, 'Payment', 'Transaction', -99.50, CURRENT_DATE - 2, 101), (116, 110, 1, 1, 'LineItem', 'Transaction', 30, CURRENT_DATE - 5, 101),
	(117, 111, 1, 1, 'LineItem', 'Transaction', 30, CURRENT_DATE - 5, 101);
INSERT INTO DepositTransaction (DepositTransactionKey, LineItemKey, PaymentKey, DepositAdjustmentKey, TransactionType, TransactionDesignator, TransactionAmount, TransactionDateTime, TransactionByKey) VALUES
	(101, 103, 102, 1, 'Payment', 'Transaction', 15, CURRENT_DATE - 12, 101), (102, 103, 102, 101, 'Adjustment', 'Transaction', -15, CURRENT_DATE - 7, 101);

INSERT INTO DisputeCode (DisputeCodeKey, Code) VALUES (101, 'HIGHBILL');
INSERT INTO Dispute (DisputeKey, BillKey, PaymentKey, DisputeCodeKey, DisputeDateTime, AssignedToKey, AssignedDateTime) VALUES
	(101, 105, 1, 101, CURRENT_DATE - 4, 101, CURRENT_DATE - 3), (102, 101, 101, 101, CURRENT_DATE - 4, 101, CURRENT_DATE - 3);
INSERT INTO Message (MessageKey, Code, Text) VALUES (101, 'THANKS', 'Thank you for paying on time'), (102, 'WATER', 'Save water in summer');
INSERT INTO BillMessages (BillMessagesKey, BillKey, MessageKey) VALUES (101, 101, 101), (102, 101, 102);
