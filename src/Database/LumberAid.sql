-- LumberAid database: tables, lookup data and every stored procedure the program calls,
-- in MariaDB's dialect. Load into the LumberAid database with
--     mariadb LumberAid < src/Database/LumberAid.sql
-- Re-runnable: tables are created only when missing, lookup rows inserted only once, and each
-- routine is dropped and created again.
-- Amounts are signed as entered (a payment of -30 lowers the balance); a balance is the
-- starting balance plus the sum of the amounts. Statement dates are compared by DATE().
-- A procedure parameter hides a column of the same name, so columns are always qualified.

CREATE TABLE IF NOT EXISTS tbl_customer (
	customer_id int NOT NULL PRIMARY KEY,
	company_name varchar(255),
	prefix varchar(5),
	first_name varchar(255),
	last_name varchar(255),
	middle_initial varchar(1),
	home_phone varchar(12),
	work_phone varchar(12),
	cell_phone varchar(12),
	beeper_phone varchar(12),
	partner_phone varchar(12),
	fax_phone varchar(12),
	street1 varchar(255),
	street2 varchar(255),
	city varchar(255),
	state varchar(2),
	zip_code varchar(5),
	cc_type int,
	cc_number varchar(255),
	cc_date datetime,
	cc_street1 varchar(255),
	cc_street2 varchar(255),
	cc_city varchar(255),
	cc_state varchar(2),
	cc_zip_code varchar(5),
	starting_balance decimal(19,4)
);

CREATE TABLE IF NOT EXISTS tbl_cc_type (
	cc_type int NOT NULL PRIMARY KEY,
	cc_value varchar(50) NOT NULL
);

CREATE TABLE IF NOT EXISTS tbl_ledger_type (
	type_id int NOT NULL PRIMARY KEY,
	type_value varchar(50) NOT NULL
);

-- One invoice number per customer: a second one is a duplicate-key error.
CREATE TABLE IF NOT EXISTS tbl_ledger (
	ledger_id varchar(12) NOT NULL,
	customer_id int NOT NULL,
	statement_date datetime,
	ledger_date datetime,
	amount decimal(19,4),
	type_id int,
	reference varchar(10),
	PRIMARY KEY (customer_id, ledger_id)
);

INSERT IGNORE INTO tbl_cc_type (cc_type, cc_value) VALUES
	(1, 'Visa'), (2, 'MasterCard'), (3, 'American Express'), (4, 'Discover');

INSERT IGNORE INTO tbl_ledger_type (type_id, type_value) VALUES
	(1, 'Taxable'), (2, 'Non-Taxable'), (3, 'Payment'), (4, 'Discount'), (5, 'Interest');

DELIMITER //

-- The company name if there is one, else first and last name.
DROP FUNCTION IF EXISTS fnCustomerName //
CREATE FUNCTION fnCustomerName(company_name varchar(255), first_name varchar(255), last_name varchar(255))
	RETURNS varchar(511) DETERMINISTIC
	RETURN IF(COALESCE(company_name, '') <> '', company_name,
		TRIM(CONCAT(COALESCE(first_name, ''), ' ', COALESCE(last_name, ''))))
//

-- Customer lookups and card types

DROP PROCEDURE IF EXISTS spCustomerNameLookup //
CREATE PROCEDURE spCustomerNameLookup()
BEGIN
	SELECT n.Display, n.Value
	FROM (SELECT fnCustomerName(c.company_name, c.first_name, c.last_name) AS Display, c.customer_id AS Value
		FROM tbl_customer c) n
	WHERE n.Display <> ''
	ORDER BY n.Display;
END //

DROP PROCEDURE IF EXISTS spCustomerIdLookup //
CREATE PROCEDURE spCustomerIdLookup()
BEGIN
	SELECT CAST(c.customer_id AS char) AS Display, c.customer_id AS Value
	FROM tbl_customer c
	ORDER BY c.customer_id;
END //

DROP PROCEDURE IF EXISTS spCCLookup //
CREATE PROCEDURE spCCLookup()
BEGIN
	SELECT t.cc_type, t.cc_value FROM tbl_cc_type t ORDER BY t.cc_type;
END //

-- Customers

DROP PROCEDURE IF EXISTS spCustomerSelect //
CREATE PROCEDURE spCustomerSelect(Customer_Id int)
BEGIN
	SELECT c.customer_id, c.company_name, c.prefix, c.first_name, c.last_name, c.middle_initial,
		c.home_phone, c.work_phone, c.cell_phone, c.beeper_phone, c.partner_phone, c.fax_phone,
		c.street1, c.street2, c.city, c.state, c.zip_code,
		c.cc_type, c.cc_number, c.cc_date, c.cc_street1, c.cc_street2, c.cc_city, c.cc_state, c.cc_zip_code,
		c.starting_balance, t.cc_value
	FROM tbl_customer c LEFT JOIN tbl_cc_type t ON t.cc_type = c.cc_type
	WHERE c.customer_id = Customer_Id;
END //

DROP PROCEDURE IF EXISTS spCustomerInsert //
CREATE PROCEDURE spCustomerInsert(Customer_id int, Company_Name varchar(255), Prefix varchar(5),
	First_Name varchar(255), Last_Name varchar(255), Middle_Initial varchar(1),
	Home_Phone varchar(12), Work_Phone varchar(12), Cell_Phone varchar(12), Beeper_Phone varchar(12),
	Partner_Phone varchar(12), Fax_Phone varchar(12), cc_Number varchar(255), cc_date datetime,
	Starting_Balance decimal(19,4), Street1 varchar(255), Street2 varchar(255), City varchar(255),
	State varchar(2), Zip_Code varchar(5), cc_Street1 varchar(255), cc_Street2 varchar(255),
	cc_City varchar(255), cc_State varchar(2), cc_Zip_Code varchar(5), cc_Type int)
BEGIN
	INSERT INTO tbl_customer (customer_id, company_name, prefix, first_name, last_name, middle_initial,
		home_phone, work_phone, cell_phone, beeper_phone, partner_phone, fax_phone,
		street1, street2, city, state, zip_code,
		cc_type, cc_number, cc_date, cc_street1, cc_street2, cc_city, cc_state, cc_zip_code, starting_balance)
	VALUES (Customer_id, Company_Name, Prefix, First_Name, Last_Name, Middle_Initial,
		Home_Phone, Work_Phone, Cell_Phone, Beeper_Phone, Partner_Phone, Fax_Phone,
		Street1, Street2, City, State, Zip_Code,
		cc_Type, cc_Number, cc_date, cc_Street1, cc_Street2, cc_City, cc_State, cc_Zip_Code, Starting_Balance);
END //

DROP PROCEDURE IF EXISTS spCustomerUpdate //
CREATE PROCEDURE spCustomerUpdate(Customer_id int, Company_Name varchar(255), Prefix varchar(5),
	First_Name varchar(255), Last_Name varchar(255), Middle_Initial varchar(1),
	Home_Phone varchar(12), Work_Phone varchar(12), Cell_Phone varchar(12), Beeper_Phone varchar(12),
	Partner_Phone varchar(12), Fax_Phone varchar(12), cc_Number varchar(255), cc_date datetime,
	Starting_Balance decimal(19,4), Street1 varchar(255), Street2 varchar(255), City varchar(255),
	State varchar(2), Zip_Code varchar(5), cc_Street1 varchar(255), cc_Street2 varchar(255),
	cc_City varchar(255), cc_State varchar(2), cc_Zip_Code varchar(5), cc_Type int)
BEGIN
	UPDATE tbl_customer c SET c.company_name = Company_Name, c.prefix = Prefix, c.first_name = First_Name,
		c.last_name = Last_Name, c.middle_initial = Middle_Initial,
		c.home_phone = Home_Phone, c.work_phone = Work_Phone, c.cell_phone = Cell_Phone,
		c.beeper_phone = Beeper_Phone, c.partner_phone = Partner_Phone, c.fax_phone = Fax_Phone,
		c.street1 = Street1, c.street2 = Street2, c.city = City, c.state = State, c.zip_code = Zip_Code,
		c.cc_type = cc_Type, c.cc_number = cc_Number, c.cc_date = cc_date, c.cc_street1 = cc_Street1,
		c.cc_street2 = cc_Street2, c.cc_city = cc_City, c.cc_state = cc_State, c.cc_zip_code = cc_Zip_Code,
		c.starting_balance = Starting_Balance
	WHERE c.customer_id = Customer_id;
END //

-- The customer goes with its ledger entries; the customer row is deleted last, so the
-- affected row count is the customer's.
DROP PROCEDURE IF EXISTS spCustomerDelete //
CREATE PROCEDURE spCustomerDelete(Customer_Id int)
BEGIN
	DELETE FROM tbl_ledger WHERE tbl_ledger.customer_id = Customer_Id;
	DELETE FROM tbl_customer WHERE tbl_customer.customer_id = Customer_Id;
END //

-- Ledger

DROP PROCEDURE IF EXISTS spLedgerTypeLookup //
CREATE PROCEDURE spLedgerTypeLookup()
BEGIN
	SELECT t.type_id, t.type_value FROM tbl_ledger_type t ORDER BY t.type_id;
END //

-- Set 1: the starting balance (one row, 0 when none); set 2: the entries.
DROP PROCEDURE IF EXISTS spLedgerSelect //
CREATE PROCEDURE spLedgerSelect(Customer_Id int)
BEGIN
	SELECT CAST(COALESCE((SELECT c.starting_balance FROM tbl_customer c WHERE c.customer_id = Customer_Id), 0)
		AS decimal(19,4)) AS starting_balance;
	SELECT l.ledger_id, l.customer_id, l.statement_date, l.ledger_date, l.amount, l.type_id, l.reference
	FROM tbl_ledger l
	WHERE l.customer_id = Customer_Id
	ORDER BY l.ledger_date, l.ledger_id;
END //

DROP PROCEDURE IF EXISTS spLedgerInsert //
CREATE PROCEDURE spLedgerInsert(Customer_Id int, Ledger_Id varchar(12), Statement_Date datetime,
	Ledger_Date datetime, Amount decimal(19,4), Type_Id int, Reference varchar(10))
BEGIN
	INSERT INTO tbl_ledger (ledger_id, customer_id, statement_date, ledger_date, amount, type_id, reference)
	VALUES (Ledger_Id, Customer_Id, Statement_Date, Ledger_Date, Amount, Type_Id, Reference);
END //

DROP PROCEDURE IF EXISTS spLedgerUpdate //
CREATE PROCEDURE spLedgerUpdate(Customer_Id int, Ledger_Id varchar(12), Statement_Date datetime,
	Ledger_Date datetime, Amount decimal(19,4), Type_Id int, Reference varchar(10))
BEGIN
	UPDATE tbl_ledger l SET l.statement_date = Statement_Date, l.ledger_date = Ledger_Date,
		l.amount = Amount, l.type_id = Type_Id, l.reference = Reference
	WHERE l.customer_id = Customer_Id AND l.ledger_id = Ledger_Id;
END //

DROP PROCEDURE IF EXISTS spLedgerDelete //
CREATE PROCEDURE spLedgerDelete(Customer_Id int, Ledger_Id varchar(12))
BEGIN
	DELETE FROM tbl_ledger WHERE tbl_ledger.customer_id = Customer_Id AND tbl_ledger.ledger_id = Ledger_Id;
END //

-- Reports

DROP PROCEDURE IF EXISTS sprpBalanceDue //
CREATE PROCEDURE sprpBalanceDue()
BEGIN
	SELECT c.customer_id, fnCustomerName(c.company_name, c.first_name, c.last_name) AS customer_name,
		CAST(COALESCE(c.starting_balance, 0) + COALESCE(SUM(l.amount), 0) AS decimal(19,4)) AS balance_due
	FROM tbl_customer c LEFT JOIN tbl_ledger l ON l.customer_id = c.customer_id
	GROUP BY c.customer_id
	ORDER BY c.customer_id;
END //

-- Set 1 Customer; set 2 Ledger with the running balance from the starting balance.
DROP PROCEDURE IF EXISTS sprpHistory //
CREATE PROCEDURE sprpHistory(Customer_Id int)
BEGIN
	SELECT c.customer_id, fnCustomerName(c.company_name, c.first_name, c.last_name) AS customer_name,
		c.street1, c.street2, c.city, c.state, c.zip_code,
		CAST(COALESCE(c.starting_balance, 0) AS decimal(19,4)) AS starting_balance
	FROM tbl_customer c
	WHERE c.customer_id = Customer_Id;
	SELECT l.ledger_id, l.statement_date, l.ledger_date, t.type_value, l.reference, l.amount,
		CAST(COALESCE(c.starting_balance, 0)
			+ SUM(l.amount) OVER (ORDER BY l.ledger_date, l.ledger_id ROWS UNBOUNDED PRECEDING)
			AS decimal(19,4)) AS balance
	FROM tbl_ledger l
		JOIN tbl_customer c ON c.customer_id = l.customer_id
		LEFT JOIN tbl_ledger_type t ON t.type_id = l.type_id
	WHERE l.customer_id = Customer_Id
	ORDER BY l.ledger_date, l.ledger_id;
END //

-- Set 1 Customer with the previous balance (starting balance + entries of earlier statement
-- dates); set 2 the entries of this statement date with the running balance; set 3 the balance
-- up to this statement date aged by entry date: credits (negative amounts, a negative starting
-- balance) pay off the oldest charges first, the starting balance counts as oldest.
DROP PROCEDURE IF EXISTS sprpStatement //
CREATE PROCEDURE sprpStatement(Customer_Id int, Statement_Date datetime)
BEGIN
	DECLARE prev_balance, credit, over_90, over_60, over_30, current_due decimal(19,4);

	SELECT COALESCE(c.starting_balance, 0) + COALESCE((SELECT SUM(l.amount) FROM tbl_ledger l
		WHERE l.customer_id = c.customer_id AND DATE(l.statement_date) < DATE(Statement_Date)), 0)
	INTO prev_balance
	FROM tbl_customer c WHERE c.customer_id = Customer_Id;

	SELECT c.customer_id, fnCustomerName(c.company_name, c.first_name, c.last_name) AS customer_name,
		c.street1, c.street2, c.city, c.state, c.zip_code,
		CAST(COALESCE(c.starting_balance, 0) AS decimal(19,4)) AS starting_balance,
		CAST(DATE(Statement_Date) AS datetime) AS statement_date, prev_balance AS previous_balance
	FROM tbl_customer c
	WHERE c.customer_id = Customer_Id;

	SELECT l.ledger_id, l.ledger_date, t.type_value, l.reference, l.amount,
		CAST(COALESCE(prev_balance, 0)
			+ SUM(l.amount) OVER (ORDER BY l.ledger_date, l.ledger_id ROWS UNBOUNDED PRECEDING)
			AS decimal(19,4)) AS balance
	FROM tbl_ledger l LEFT JOIN tbl_ledger_type t ON t.type_id = l.type_id
	WHERE l.customer_id = Customer_Id AND DATE(l.statement_date) = DATE(Statement_Date)
	ORDER BY l.ledger_date, l.ledger_id;

	SELECT COALESCE(SUM(IF(a.amount < 0, -a.amount, 0)), 0),
		COALESCE(SUM(IF(a.amount > 0 AND a.days > 90, a.amount, 0)), 0),
		COALESCE(SUM(IF(a.amount > 0 AND a.days BETWEEN 61 AND 90, a.amount, 0)), 0),
		COALESCE(SUM(IF(a.amount > 0 AND a.days BETWEEN 31 AND 60, a.amount, 0)), 0),
		COALESCE(SUM(IF(a.amount > 0 AND a.days <= 30, a.amount, 0)), 0)
	INTO credit, over_90, over_60, over_30, current_due
	FROM (SELECT c.starting_balance AS amount, 91 AS days
			FROM tbl_customer c WHERE c.customer_id = Customer_Id
		UNION ALL
		SELECT l.amount, DATEDIFF(Statement_Date, l.ledger_date)
			FROM tbl_ledger l
			WHERE l.customer_id = Customer_Id AND DATE(l.statement_date) <= DATE(Statement_Date)) a;

	SET over_90 = over_90 - credit;
	SET credit = GREATEST(-over_90, 0), over_90 = GREATEST(over_90, 0);
	SET over_60 = over_60 - credit;
	SET credit = GREATEST(-over_60, 0), over_60 = GREATEST(over_60, 0);
	SET over_30 = over_30 - credit;
	SET credit = GREATEST(-over_30, 0), over_30 = GREATEST(over_30, 0);
	SET current_due = current_due - credit;

	SELECT current_due, over_30, over_60, over_90,
		CAST(current_due + over_30 + over_60 + over_90 AS decimal(19,4)) AS balance_due;
END //

DROP PROCEDURE IF EXISTS sprpMonthlyTotal //
CREATE PROCEDURE sprpMonthlyTotal(Statement_Date datetime)
BEGIN
	SELECT c.customer_id, fnCustomerName(c.company_name, c.first_name, c.last_name) AS customer_name,
		CAST(SUM(IF(l.type_id = 1, l.amount, 0)) AS decimal(19,4)) AS taxable,
		CAST(SUM(IF(l.type_id = 2, l.amount, 0)) AS decimal(19,4)) AS non_taxable,
		CAST(SUM(IF(l.type_id = 3, l.amount, 0)) AS decimal(19,4)) AS payment,
		CAST(SUM(IF(l.type_id = 4, l.amount, 0)) AS decimal(19,4)) AS discount,
		CAST(SUM(IF(l.type_id = 5, l.amount, 0)) AS decimal(19,4)) AS interest,
		CAST(SUM(l.amount) AS decimal(19,4)) AS total
	FROM tbl_ledger l JOIN tbl_customer c ON c.customer_id = l.customer_id
	WHERE DATE(l.statement_date) = DATE(Statement_Date)
	GROUP BY c.customer_id
	ORDER BY c.customer_id;
END //

DROP PROCEDURE IF EXISTS sprpMonthlyDetail //
CREATE PROCEDURE sprpMonthlyDetail(Statement_Date datetime)
BEGIN
	SELECT l.customer_id, fnCustomerName(c.company_name, c.first_name, c.last_name) AS customer_name,
		l.ledger_id, l.ledger_date, t.type_value, l.reference, l.amount
	FROM tbl_ledger l
		LEFT JOIN tbl_customer c ON c.customer_id = l.customer_id
		LEFT JOIN tbl_ledger_type t ON t.type_id = l.type_id
	WHERE DATE(l.statement_date) = DATE(Statement_Date)
	ORDER BY l.customer_id, l.ledger_date, l.ledger_id;
END //

DELIMITER ;
