-- POS: schema of the shop's local database (base data, stock, VIP, messages, logs, coupons; then sales).
-- Ids are given by UP_<Table>_GetMaxId (max+1), not by IDENTITY.

CREATE TABLE Shop (
    ID int NOT NULL PRIMARY KEY,
    [NO] nvarchar(50) NULL,
    Name nvarchar(100) NULL,
    Address nvarchar(200) NULL,
    Tel nvarchar(50) NULL,
    Currency nvarchar(20) NULL,
    Remark nvarchar(50) NULL,          -- 会员卡号前缀(5位)
    Discount decimal(18,4) NULL
)
GO

CREATE TABLE Employee (
    ID int NOT NULL PRIMARY KEY,
    UserName nvarchar(50) NULL,
    CnName nvarchar(50) NULL,
    PassWord nvarchar(50) NULL,
    Depart nvarchar(50) NULL,
    shp_no nvarchar(50) NULL,
    LogOutDate datetime NULL
)
GO

CREATE TABLE Cargo (
    ID int NOT NULL PRIMARY KEY,
    [No] nvarchar(50) NULL,
    Name nvarchar(100) NULL,
    Price money NULL,
    Category nvarchar(50) NULL
)
GO

CREATE TABLE Stock (
    Id int NOT NULL PRIMARY KEY,
    CargoNo nvarchar(50) NULL,
    Color nvarchar(50) NULL,
    Size nvarchar(50) NULL,
    Price money NULL,
    Quantity int NULL,
    Category nvarchar(50) NULL DEFAULT ''
)
GO

CREATE TABLE DaliyStock (
    CargoNo nvarchar(50) NULL,
    Color nvarchar(50) NULL,
    Size nvarchar(50) NULL,
    Price money NULL,
    Quantity int NULL,
    UpdateDate datetime NULL
)
GO

CREATE TABLE [Order] (
    ID int NOT NULL PRIMARY KEY,
    Ch_Id nvarchar(50) NULL,           -- 入库单号 ch_id / 库存调整单号 pl_id
    OrderDate datetime NULL,
    Type int NULL,                     -- 0 入库单, 1 库存调整单
    UserName nvarchar(50) NULL,
    Remark nvarchar(200) NULL,
    CreateDate datetime NULL DEFAULT getdate()
)
GO

CREATE TABLE OrderDetail (
    Id int NOT NULL PRIMARY KEY,
    OrderNo varchar(50) NULL,
    CargoNo varchar(50) NULL,
    Color varchar(50) NULL,
    Size varchar(50) NULL,
    Quantity int NULL,
    Ch_Id nvarchar(50) NULL,
    Price money NULL,
    Chd_Id nvarchar(50) NULL,
    TotalMoney money NULL
)
GO

CREATE TABLE ExchargeRate (
    ID int NOT NULL PRIMARY KEY,
    LoaclCurr nvarchar(20) NULL,
    FreigCurr nvarchar(50) NULL,
    ExRate money NULL,
    IsUser tinyint NULL,
    CurrencyId nvarchar(20) NULL
)
GO

CREATE TABLE vipInfo (
    Id int NOT NULL PRIMARY KEY,
    vip_id nvarchar(50) NULL,
    CardNo nvarchar(50) NULL,
    CnName nvarchar(100) NULL,
    IDCard nvarchar(20) NULL,
    Birthday nvarchar(20) NULL,
    Sex nvarchar(10) NULL,
    Marriage nvarchar(100) NULL,
    Address nvarchar(200) NULL,
    Email nvarchar(100) NULL,
    Phone nvarchar(100) NULL,
    GetAddr nvarchar(200) NULL,
    Cust_type nvarchar(20) NULL,
    Occupation nvarchar(50) NULL,
    Position nvarchar(20) NULL,
    shp_no nvarchar(50) NULL,
    Status nvarchar(10) NULL,
    CurrMonth nvarchar(20) NULL,
    PrePoints decimal(18,2) NULL,
    CurrPoints decimal(18,2) NULL,
    vip_barcode nvarchar(20) NULL,
    sale_no nvarchar(50) NULL,
    prov nvarchar(50) NULL,
    city nvarchar(20) NULL,
    vip_cardtype nvarchar(50) NULL,
    PickUp nvarchar(10) NULL,
    PostCode nvarchar(10) NULL,
    PhoneType nvarchar(10) NULL
)
GO

CREATE TABLE PointsRule (
    ID int NOT NULL PRIMARY KEY,
    RuleName nvarchar(50) NULL,
    Amount money NULL,                 -- 每消费 Amount 元
    Points money NULL,                 -- 得 Points 分
    BeginDate datetime NULL,
    EndDate datetime NULL
)
GO

CREATE TABLE Message (
    Id int NOT NULL PRIMARY KEY,
    msgDate datetime NULL,
    MsgSend varchar(50) NULL,
    Msg nvarchar(1000) NULL,
    MsgRcv varchar(50) NULL,
    IsCallBack smallint NULL,
    Type int NULL,                     -- 1 本店发出
    MsgNo nvarchar(50) NULL
)
GO

CREATE TABLE MessagePermit (
    Id int NOT NULL PRIMARY KEY,
    Sender nvarchar(50) NULL,
    Receiver nvarchar(50) NULL,
    shp_no nvarchar(50) NULL,
    RcvName nvarchar(50) NULL,
    Depart nvarchar(50) NULL
)
GO

CREATE TABLE SysLog (
    ID int NOT NULL PRIMARY KEY,
    UserId nvarchar(50) NULL,
    LogInDate datetime NULL,
    Type tinyint NULL,
    LastUploadNo nvarchar(50) NULL,
    LogOutDate datetime NULL,
    CreateDate datetime NULL DEFAULT getdate(),
    Content nvarchar(500) NULL
)
GO

CREATE TABLE timecard (
    Id int NOT NULL PRIMARY KEY,
    stime datetime NULL,
    name nvarchar(50) NULL,
    topic nvarchar(100) NULL,
    des nvarchar(500) NULL,
    Type int NULL
)
GO

CREATE TABLE PosType (
    Id int NOT NULL PRIMARY KEY,
    Name nvarchar(50) NULL,
    Type nvarchar(50) NULL
)
GO

-- 以下各表由 Model 中的内联 SQL 使用；无列名的 INSERT 依列的顺序
CREATE TABLE CouponHd (
    CouponID uniqueidentifier NOT NULL PRIMARY KEY,
    VipNo nvarchar(50) NULL,
    PinNo nvarchar(50) NULL,
    Amount money NULL,
    DeliveryDate datetime NULL,
    ExpiryDate datetime NULL,
    Memo nvarchar(200) NULL
)
GO

CREATE TABLE CouponStatusLog (
    LogID uniqueidentifier NOT NULL PRIMARY KEY,
    BarCode nvarchar(50) NULL,
    Status nvarchar(20) NULL,
    LogTime datetime NULL,
    UserID nvarchar(50) NULL,
    HostName nvarchar(100) NULL
)
GO

CREATE TABLE Discount (
    Did uniqueidentifier NOT NULL PRIMARY KEY,
    BeginDate datetime NULL,
    EndDate datetime NULL,
    Item nvarchar(50) NULL,
    Discount decimal(18,4) NULL,
    Flag nvarchar(50) NULL
)
GO

CREATE TABLE DiscountControl (
    ShopId nvarchar(50) NULL,
    StartDate datetime NULL,
    EndDate datetime NULL,
    LowestDiscount decimal(18,4) NULL
)
GO

CREATE TABLE WorkAttendOverTime (
    UserName nvarchar(50) NULL,
    OverDate datetime NULL,
    OverOnTime nvarchar(20) NULL,
    OverOffTime nvarchar(20) NULL,
    Reason nvarchar(200) NULL
)
GO

-- ===== Shop =====
CREATE PROCEDURE UP_Shop_GetMaxId
AS
    DECLARE @id int
    SELECT @id = isnull(max(ID), 0) + 1 FROM Shop
    RETURN @id
GO

CREATE PROCEDURE UP_Shop_Exists
    @ID int
AS
    IF EXISTS (SELECT * FROM Shop WHERE ID = @ID)
        RETURN 1
    RETURN 0
GO

CREATE PROCEDURE UP_Shop_ADD
    @ID int,
    @NO nvarchar(50) = NULL,
    @Name nvarchar(100) = NULL,
    @Address nvarchar(200) = NULL,
    @Tel nvarchar(50) = NULL,
    @Currency nvarchar(20) = NULL,
    @Remark nvarchar(50) = NULL,
    @Discount money = NULL
AS
    -- 同一店号只保留一行，ID 保持连续(ExchargeRate 读 GetMaxId()-1)
    IF EXISTS (SELECT * FROM Shop WHERE [NO] = @NO)
    BEGIN
        UPDATE Shop SET Name = @Name, Address = @Address, Tel = @Tel, Currency = @Currency, Remark = @Remark, Discount = @Discount
        WHERE [NO] = @NO
        RETURN 0
    END
    INSERT INTO Shop (ID, [NO], Name, Address, Tel, Currency, Remark, Discount)
    VALUES (@ID, @NO, @Name, @Address, @Tel, @Currency, @Remark, @Discount)
    RETURN @ID
GO

CREATE PROCEDURE UP_Shop_Update
    @ID int,
    @NO nvarchar(50) = NULL,
    @Name nvarchar(100) = NULL,
    @Address nvarchar(200) = NULL,
    @Tel nvarchar(50) = NULL,
    @Currency nvarchar(20) = NULL,
    @Remark nvarchar(50) = NULL,
    @Discount money = NULL
AS
    UPDATE Shop SET [NO] = @NO, Name = @Name, Address = @Address, Tel = @Tel, Currency = @Currency, Remark = @Remark, Discount = @Discount
    WHERE ID = @ID
GO

CREATE PROCEDURE UP_Shop_Delete
    @ID int
AS
    DELETE FROM Shop WHERE ID = @ID
GO

CREATE PROCEDURE UP_Shop_GetModel
    @ID int
AS
    SELECT * FROM Shop WHERE ID = @ID
GO

CREATE PROCEDURE UP_Shop_GetList
AS
    SELECT * FROM Shop ORDER BY ID
GO

-- ===== Employee =====
CREATE PROCEDURE UP_Employee_GetMaxId
AS
    DECLARE @id int
    SELECT @id = isnull(max(ID), 0) + 1 FROM Employee
    RETURN @id
GO

CREATE PROCEDURE UP_Employee_ADD
    @ID int,
    @UserName nvarchar(50) = NULL,
    @CnName nvarchar(50) = NULL,
    @PassWord nvarchar(50) = NULL,
    @Depart nvarchar(50) = NULL,
    @shp_no nvarchar(50) = NULL
AS
    IF EXISTS (SELECT * FROM Employee WHERE UserName = @UserName)
    BEGIN
        UPDATE Employee SET CnName = @CnName, PassWord = @PassWord, Depart = @Depart, shp_no = @shp_no
        WHERE UserName = @UserName
        RETURN 0
    END
    INSERT INTO Employee (ID, UserName, CnName, PassWord, Depart, shp_no)
    VALUES (@ID, @UserName, @CnName, @PassWord, @Depart, @shp_no)
    RETURN @ID
GO

CREATE PROCEDURE UP_Employee_Update
    @ID int,
    @UserName nvarchar(50) = NULL,
    @CnName nvarchar(50) = NULL,
    @PassWord nvarchar(50) = NULL,
    @Depart nvarchar(50) = NULL,
    @shp_no nvarchar(50) = NULL
AS
    UPDATE Employee SET UserName = @UserName, CnName = @CnName, PassWord = @PassWord, Depart = @Depart, shp_no = @shp_no
    WHERE ID = @ID
GO

CREATE PROCEDURE UP_Employee_Delete
    @ID int
AS
    DELETE FROM Employee WHERE ID = @ID
GO

CREATE PROCEDURE UP_Employee_GetModel
    @ID int
AS
    SELECT * FROM Employee WHERE ID = @ID
GO

CREATE PROCEDURE UP_Employee_GetList
AS
    SELECT ID, UserName, CnName, Depart, shp_no FROM Employee ORDER BY ID
GO

-- ===== Cargo =====
CREATE PROCEDURE UP_Cargo_GetMaxId
AS
    DECLARE @id int
    SELECT @id = isnull(max(ID), 0) + 1 FROM Cargo
    RETURN @id
GO

CREATE PROCEDURE UP_Cargo_Exists
    @ID int
AS
    IF EXISTS (SELECT * FROM Cargo WHERE ID = @ID)
        RETURN 1
    RETURN 0
GO

CREATE PROCEDURE UP_Cargo_ADD
    @ID int,
    @No nvarchar(50) = NULL,
    @Name nvarchar(100) = NULL,
    @Color nvarchar(50) = NULL,
    @Size nvarchar(50) = NULL,
    @Price money = NULL,
    @Category nvarchar(50) = NULL,
    @Quantity int = NULL
AS
    -- 货品按货号保存；颜色、尺码进库存，@Quantity 加到库存数量(期初库存)
    IF EXISTS (SELECT * FROM Cargo WHERE [No] = @No)
        UPDATE Cargo SET Name = @Name, Price = @Price, Category = @Category WHERE [No] = @No
    ELSE
        INSERT INTO Cargo (ID, [No], Name, Price, Category) VALUES (@ID, @No, @Name, @Price, @Category)
    IF EXISTS (SELECT * FROM Stock WHERE CargoNo = @No AND Color = @Color AND Size = @Size)
        UPDATE Stock SET Price = @Price, Category = @Category, Quantity = isnull(Quantity, 0) + isnull(@Quantity, 0)
        WHERE CargoNo = @No AND Color = @Color AND Size = @Size
    ELSE
    BEGIN
        DECLARE @sid int
        SELECT @sid = isnull(max(Id), 0) + 1 FROM Stock
        INSERT INTO Stock (Id, CargoNo, Color, Size, Price, Quantity, Category)
        VALUES (@sid, @No, @Color, @Size, @Price, isnull(@Quantity, 0), isnull(@Category, ''))
    END
    RETURN @ID
GO

CREATE PROCEDURE UP_Cargo_Update
    @ID int,
    @No nvarchar(50) = NULL,
    @Name nvarchar(100) = NULL,
    @Color nvarchar(50) = NULL,
    @Size nvarchar(50) = NULL,
    @Price money = NULL,
    @Category nvarchar(50) = NULL,
    @Quantity int = NULL
AS
    UPDATE Cargo SET [No] = @No, Name = @Name, Price = @Price, Category = @Category
    WHERE ID = @ID
GO

CREATE PROCEDURE UP_Cargo_Delete
    @ID int
AS
    DELETE FROM Cargo WHERE ID = @ID
GO

CREATE PROCEDURE UP_Cargo_GetModel
    @ID int
AS
    SELECT * FROM Cargo WHERE ID = @ID
GO

CREATE PROCEDURE UP_Cargo_GetList
AS
    SELECT * FROM Cargo ORDER BY ID
GO

CREATE PROCEDURE UP_Cargo_GetGoodsName
    @No nvarchar(50)
AS
    SELECT TOP 1 Name FROM Cargo WHERE [No] = @No
GO

-- ===== Stock =====
CREATE PROCEDURE UP_Stock_GetMaxId
AS
    DECLARE @id int
    SELECT @id = isnull(max(Id), 0) + 1 FROM Stock
    RETURN @id
GO

CREATE PROCEDURE UP_Stock_Exists
    @ID int
AS
    IF EXISTS (SELECT * FROM Stock WHERE Id = @ID)
        RETURN 1
    RETURN 0
GO

CREATE PROCEDURE UP_Stock_ADD
    @Id int,
    @CargoNo nvarchar(50) = NULL,
    @Color nvarchar(50) = NULL,
    @Size nvarchar(50) = NULL,
    @Price money = NULL,
    @Quantity int = NULL
AS
    INSERT INTO Stock (Id, CargoNo, Color, Size, Price, Quantity)
    VALUES (@Id, @CargoNo, @Color, @Size, @Price, @Quantity)
    RETURN @Id
GO

CREATE PROCEDURE UP_Stock_Update
    @Id int,
    @CargoNo nvarchar(50) = NULL,
    @Color nvarchar(50) = NULL,
    @Size nvarchar(50) = NULL,
    @Price money = NULL,
    @Quantity int = NULL
AS
    UPDATE Stock SET CargoNo = @CargoNo, Color = @Color, Size = @Size, Price = @Price, Quantity = @Quantity
    WHERE Id = @Id
GO

CREATE PROCEDURE UP_Stock_Delete
    @ID int
AS
    DELETE FROM Stock WHERE Id = @ID
GO

CREATE PROCEDURE UP_Stock_GetModel
    @ID nvarchar(50),
    @flag int = 0
AS
    -- flag 0: 按 Id 取库存行；flag 1: 按条形码(货号+颜色+尺码)取一个销售行(数量1、折扣1)
    -- Point = 单价 × 积分规则(最新一条 Points/Amount，无规则时为1)
    DECLARE @rate decimal(18,4)
    SET @rate = 1
    SELECT TOP 1 @rate = Points / Amount FROM PointsRule WHERE Amount > 0 ORDER BY ID DESC
    IF @flag = 1
        SELECT TOP 1 Id, CargoNo, Color, Size, Price, 1 AS Quantity, 1 AS Agio, Price AS Total, Price AS RcvTotal,
               Price * @rate AS Point, Category
        FROM Stock WHERE CargoNo + Color + Size = @ID
    ELSE
        SELECT Id, CargoNo, Color, Size, Price, Quantity, 1 AS Agio, Price * Quantity AS Total, Price * Quantity AS RcvTotal,
               Price * @rate AS Point, Category
        FROM Stock WHERE Id = convert(int, @ID)
GO

CREATE PROCEDURE UP_Stock_GetList
    @CargoNo varchar(255) = NULL,
    @Color varchar(255) = NULL,
    @Size varchar(100) = NULL
AS
    -- 空条件为全部
    SELECT Id, CargoNo, Color, Size, Price, Quantity, Category FROM Stock
    WHERE (isnull(@CargoNo, '') = '' OR CargoNo = @CargoNo)
      AND (isnull(@Color, '') = '' OR Color = @Color)
      AND (isnull(@Size, '') = '' OR Size = @Size)
    ORDER BY CargoNo, Color, Size
GO

CREATE PROCEDURE UP_Stock_GetPrice
    @CargoNo varchar(255) = NULL,
    @Color varchar(255) = NULL,
    @Size varchar(100) = NULL
AS
    SELECT CargoNo, Color, Size, Price FROM Stock
    WHERE CargoNo = @CargoNo AND (isnull(@Color, '') = '' OR Color = @Color) AND (isnull(@Size, '') = '' OR Size = @Size)
GO

CREATE PROCEDURE UP_GetJXC
    @CargoNo varchar(255) = NULL,
    @Color varchar(255) = NULL,
    @Size varchar(100) = NULL,
    @sdate datetime,
    @edate datetime
AS
    -- 进销存：期间入库/调整(OrderDetail)、期间销售(Sales.Flag 0 销售，3 店铺退货记负)、现存数量
    DECLARE @s varchar(10)
    DECLARE @e varchar(10)
    SET @s = convert(varchar(10), @sdate, 120)
    SET @e = convert(varchar(10), @edate, 120)
    SELECT st.CargoNo, st.Color, st.Size, st.Price,
        isnull((SELECT SUM(d.Quantity) FROM OrderDetail d JOIN [Order] o ON o.Ch_Id = d.Ch_Id
                WHERE d.CargoNo = st.CargoNo AND d.Color = st.Color AND d.Size = st.Size
                  AND convert(varchar(10), o.OrderDate, 120) BETWEEN @s AND @e), 0) AS InQuantity,
        isnull((SELECT SUM(sd.Quantity) FROM SaleDetail sd JOIN Sales sa ON sa.[No] = sd.SaleNo
                WHERE sd.CargoNo = st.CargoNo AND sd.Color = st.Color AND sd.Size = st.Size
                  AND sa.Flag = 0
                  AND convert(varchar(10), sa.SaleDate, 120) BETWEEN @s AND @e), 0) AS OutQuantity,
        st.Quantity
    FROM Stock st
    WHERE (isnull(@CargoNo, '') = '' OR st.CargoNo = @CargoNo)
      AND (isnull(@Color, '') = '' OR st.Color = @Color)
      AND (isnull(@Size, '') = '' OR st.Size = @Size)
    ORDER BY st.CargoNo, st.Color, st.Size
GO

CREATE PROCEDURE SP_DaliyStock
AS
    -- 每日库存快照(当天只留一份)
    DELETE FROM DaliyStock WHERE convert(varchar(10), UpdateDate, 120) = convert(varchar(10), getdate(), 120)
    INSERT INTO DaliyStock (CargoNo, Color, Size, Price, Quantity, UpdateDate)
    SELECT CargoNo, Color, Size, Price, Quantity, getdate() FROM Stock
GO

-- ===== Order =====
CREATE PROCEDURE UP_Order_GetMaxId
AS
    DECLARE @id int
    SELECT @id = isnull(max(ID), 0) + 1 FROM [Order]
    RETURN @id
GO

CREATE PROCEDURE UP_Order_Exists
    @ID int
AS
    IF EXISTS (SELECT * FROM [Order] WHERE ID = @ID)
        RETURN 1
    RETURN 0
GO

CREATE PROCEDURE UP_Order_ADD
    @ID int,
    @Ch_Id nvarchar(50) = NULL,
    @OrderDate datetime = NULL,
    @Type int = NULL,
    @UserName nvarchar(50) = NULL,
    @Remark nvarchar(200) = NULL
AS
    INSERT INTO [Order] (ID, Ch_Id, OrderDate, Type, UserName, Remark)
    VALUES (@ID, @Ch_Id, @OrderDate, @Type, @UserName, @Remark)
    RETURN @ID
GO

CREATE PROCEDURE UP_Order_Update
    @ID int,
    @Ch_Id nvarchar(50) = NULL,
    @OrderDate datetime = NULL,
    @Type int = NULL,
    @UserName nvarchar(50) = NULL,
    @Remark nvarchar(200) = NULL
AS
    UPDATE [Order] SET Ch_Id = @Ch_Id, OrderDate = @OrderDate, Type = @Type, UserName = @UserName, Remark = @Remark
    WHERE ID = @ID
GO

CREATE PROCEDURE UP_Order_Delete
    @ID int
AS
    DELETE FROM [Order] WHERE ID = @ID
GO

CREATE PROCEDURE UP_Order_GetModel
    @ID int
AS
    SELECT * FROM [Order] WHERE ID = @ID
GO

CREATE PROCEDURE UP_Order_GetList
    @type int = NULL,
    @CargoNo nvarchar(50) = NULL,
    @Color nvarchar(50) = NULL,
    @Size nvarchar(50) = NULL,
    @sdate datetime = NULL,
    @edate datetime = NULL
AS
    -- 无货号、日期时为单头；否则为单头+明细
    IF isnull(@CargoNo, '') = '' AND isnull(@Color, '') = '' AND isnull(@Size, '') = '' AND @sdate IS NULL
        SELECT * FROM [Order] WHERE (@type IS NULL OR Type = @type) ORDER BY ID
    ELSE
        SELECT o.Ch_Id, o.OrderDate, o.Type, d.CargoNo, d.Color, d.Size, d.Quantity, d.Price, d.TotalMoney
        FROM [Order] o JOIN OrderDetail d ON d.Ch_Id = o.Ch_Id
        WHERE (@type IS NULL OR o.Type = @type)
          AND (isnull(@CargoNo, '') = '' OR d.CargoNo = @CargoNo)
          AND (isnull(@Color, '') = '' OR d.Color = @Color)
          AND (isnull(@Size, '') = '' OR d.Size = @Size)
          AND (@sdate IS NULL OR convert(varchar(10), o.OrderDate, 120) >= convert(varchar(10), @sdate, 120))
          AND (@edate IS NULL OR convert(varchar(10), o.OrderDate, 120) <= convert(varchar(10), @edate, 120))
        ORDER BY o.ID
GO

-- ===== OrderDetail =====
CREATE PROCEDURE UP_OrderDetail_GetMaxId
AS
    DECLARE @id int
    SELECT @id = isnull(max(Id), 0) + 1 FROM OrderDetail
    RETURN @id
GO

CREATE PROCEDURE UP_OrderDetail_Exists
    @Id int
AS
    IF EXISTS (SELECT * FROM OrderDetail WHERE Id = @Id)
        RETURN 1
    RETURN 0
GO

CREATE PROCEDURE UP_OrderDetail_ADD
    @Id int,
    @OrderNo varchar(50) = NULL,
    @CargoNo varchar(50) = NULL,
    @Color varchar(50) = NULL,
    @Size varchar(50) = NULL,
    @Quantity int = NULL,
    @Ch_Id nvarchar(50) = NULL,
    @Price money = NULL,
    @Chd_Id nvarchar(50) = NULL,
    @TotalMoney money = NULL
AS
    INSERT INTO OrderDetail (Id, OrderNo, CargoNo, Color, Size, Quantity, Ch_Id, Price, Chd_Id, TotalMoney)
    VALUES (@Id, @OrderNo, @CargoNo, @Color, @Size, @Quantity, @Ch_Id, @Price, @Chd_Id, @TotalMoney)
    -- 入库/调整数量记入库存
    IF EXISTS (SELECT * FROM Stock WHERE CargoNo = @CargoNo AND Color = @Color AND Size = @Size)
        UPDATE Stock SET Quantity = isnull(Quantity, 0) + isnull(@Quantity, 0)
        WHERE CargoNo = @CargoNo AND Color = @Color AND Size = @Size
    ELSE
    BEGIN
        DECLARE @sid int
        DECLARE @goodsPrice money
        DECLARE @category nvarchar(50)
        SET @goodsPrice = @Price
        SET @category = ''
        SELECT @goodsPrice = Price, @category = isnull(Category, '') FROM Cargo WHERE [No] = @CargoNo
        SELECT @sid = isnull(max(Id), 0) + 1 FROM Stock
        INSERT INTO Stock (Id, CargoNo, Color, Size, Price, Quantity, Category)
        VALUES (@sid, @CargoNo, @Color, @Size, @goodsPrice, isnull(@Quantity, 0), @category)
    END
    RETURN @Id
GO

CREATE PROCEDURE UP_OrderDetail_Update
    @Id int,
    @OrderNo varchar(50) = NULL,
    @CargoNo varchar(50) = NULL,
    @Color varchar(50) = NULL,
    @Size varchar(50) = NULL,
    @Quantity int = NULL,
    @Ch_Id nvarchar(50) = NULL,
    @Price money = NULL,
    @Chd_Id nvarchar(50) = NULL,
    @TotalMoney money = NULL
AS
    UPDATE OrderDetail SET OrderNo = @OrderNo, CargoNo = @CargoNo, Color = @Color, Size = @Size, Quantity = @Quantity, Ch_Id = @Ch_Id, Price = @Price, Chd_Id = @Chd_Id, TotalMoney = @TotalMoney
    WHERE Id = @Id
GO

CREATE PROCEDURE UP_OrderDetail_Delete
    @Id int
AS
    DELETE FROM OrderDetail WHERE Id = @Id
GO

CREATE PROCEDURE UP_OrderDetail_GetModel
    @Id nvarchar(50)
AS
    SELECT * FROM OrderDetail WHERE Id = convert(int, @Id)
GO

CREATE PROCEDURE UP_OrderDetail_GetList
AS
    SELECT * FROM OrderDetail ORDER BY Id
GO

-- ===== ExchargeRate =====
CREATE PROCEDURE UP_ExchargeRate_GetMaxId
AS
    DECLARE @id int
    SELECT @id = isnull(max(ID), 0) + 1 FROM ExchargeRate
    RETURN @id
GO

CREATE PROCEDURE UP_ExchargeRate_Exists
    @ID int
AS
    IF EXISTS (SELECT * FROM ExchargeRate WHERE ID = @ID)
        RETURN 1
    RETURN 0
GO

CREATE PROCEDURE UP_ExchargeRate_ADD
    @ID int,
    @LoaclCurr nvarchar(20) = NULL,
    @FreigCurr nvarchar(50) = NULL,
    @ExRate money = NULL,
    @IsUser tinyint = NULL,
    @CurrencyId nvarchar(20) = NULL
AS
    IF EXISTS (SELECT * FROM ExchargeRate WHERE CurrencyId = @CurrencyId AND LoaclCurr = @LoaclCurr)
    BEGIN
        UPDATE ExchargeRate SET FreigCurr = @FreigCurr, ExRate = @ExRate, IsUser = isnull(@IsUser, 0)
        WHERE CurrencyId = @CurrencyId AND LoaclCurr = @LoaclCurr
        RETURN 0
    END
    INSERT INTO ExchargeRate (ID, LoaclCurr, FreigCurr, ExRate, IsUser, CurrencyId)
    VALUES (@ID, @LoaclCurr, @FreigCurr, @ExRate, isnull(@IsUser, 0), @CurrencyId)
    RETURN @ID
GO

CREATE PROCEDURE UP_ExchargeRate_Update
    @ID int,
    @LoaclCurr nvarchar(20) = NULL,
    @FreigCurr nvarchar(50) = NULL,
    @ExRate money = NULL,
    @IsUser tinyint = NULL,
    @CurrencyId nvarchar(20) = NULL
AS
    UPDATE ExchargeRate SET LoaclCurr = @LoaclCurr, FreigCurr = @FreigCurr, ExRate = @ExRate, IsUser = @IsUser, CurrencyId = @CurrencyId
    WHERE ID = @ID
GO

CREATE PROCEDURE UP_ExchargeRate_Delete
    @ID int
AS
    DELETE FROM ExchargeRate WHERE ID = @ID
GO

CREATE PROCEDURE UP_ExchargeRate_GetModel
    @ID int
AS
    -- 币种代码存为 CurrencyId，读出为 Curr
    SELECT ID, LoaclCurr, FreigCurr, CurrencyId AS Curr, ExRate, IsUser FROM ExchargeRate WHERE ID = @ID
GO

CREATE PROCEDURE UP_ExchargeRate_GetList
AS
    SELECT * FROM ExchargeRate ORDER BY ID
GO

-- ===== vipInfo =====
CREATE PROCEDURE UP_vipInfo_GetMaxId
AS
    DECLARE @id int
    SELECT @id = isnull(max(Id), 0) + 1 FROM vipInfo
    RETURN @id
GO

CREATE PROCEDURE UP_vipInfo_Exists
    @ID int
AS
    IF EXISTS (SELECT * FROM vipInfo WHERE Id = @ID)
        RETURN 1
    RETURN 0
GO

CREATE PROCEDURE UP_vipInfo_ADD
    @Id int,
    @vip_id nvarchar(50) = NULL,
    @CardNo nvarchar(50) = NULL,
    @CnName nvarchar(100) = NULL,
    @IDCard nvarchar(20) = NULL,
    @Birthday nvarchar(20) = NULL,
    @Sex nvarchar(10) = NULL,
    @Marriage nvarchar(100) = NULL,
    @Address nvarchar(200) = NULL,
    @Email nvarchar(100) = NULL,
    @Phone nvarchar(100) = NULL,
    @GetAddr nvarchar(200) = NULL,
    @Cust_type nvarchar(20) = NULL,
    @Occupation nvarchar(50) = NULL,
    @Position nvarchar(20) = NULL,
    @shp_no nvarchar(50) = NULL,
    @Status nvarchar(10) = NULL,
    @CurrMonth nvarchar(20) = NULL,
    @PrePoints decimal(18,2) = NULL,
    @CurrPoints decimal(18,2) = NULL,
    @vip_barcode nvarchar(20) = NULL,
    @sale_no nvarchar(50) = NULL,
    @prov nvarchar(50) = NULL,
    @city nvarchar(20) = NULL,
    @vip_cardtype nvarchar(50) = NULL,
    @pickUp nvarchar(10) = NULL,
    @postCode nvarchar(10) = NULL,
    @phoneType nvarchar(10) = NULL
AS
    INSERT INTO vipInfo (Id, vip_id, CardNo, CnName, IDCard, Birthday, Sex, Marriage, Address, Email, Phone, GetAddr, Cust_type, Occupation, Position, shp_no, Status, CurrMonth, PrePoints, CurrPoints, vip_barcode, sale_no, prov, city, vip_cardtype, pickUp, postCode, phoneType)
    VALUES (@Id, @vip_id, @CardNo, @CnName, @IDCard, @Birthday, @Sex, @Marriage, @Address, @Email, @Phone, @GetAddr, @Cust_type, @Occupation, @Position, @shp_no, @Status, @CurrMonth, @PrePoints, @CurrPoints, @vip_barcode, @sale_no, @prov, @city, @vip_cardtype, @pickUp, @postCode, @phoneType)
    RETURN @Id
GO

CREATE PROCEDURE UP_vipInfo_Update
    @Id int,
    @vip_id nvarchar(50) = NULL,
    @CardNo nvarchar(50) = NULL,
    @CnName nvarchar(100) = NULL,
    @IDCard nvarchar(20) = NULL,
    @Birthday nvarchar(20) = NULL,
    @Sex nvarchar(10) = NULL,
    @Marriage nvarchar(100) = NULL,
    @Address nvarchar(200) = NULL,
    @Email nvarchar(100) = NULL,
    @Phone nvarchar(100) = NULL,
    @GetAddr nvarchar(200) = NULL,
    @Cust_type nvarchar(20) = NULL,
    @Occupation nvarchar(50) = NULL,
    @Position nvarchar(20) = NULL,
    @shp_no nvarchar(50) = NULL,
    @Status nvarchar(10) = NULL,
    @CurrMonth nvarchar(20) = NULL,
    @PrePoints decimal(18,2) = NULL,
    @CurrPoints decimal(18,2) = NULL,
    @vip_barcode nvarchar(20) = NULL,
    @sale_no nvarchar(50) = NULL,
    @prov nvarchar(50) = NULL,
    @city nvarchar(20) = NULL,
    @vip_cardtype nvarchar(50) = NULL,
    @pickUp nvarchar(10) = NULL,
    @postCode nvarchar(10) = NULL,
    @phoneType nvarchar(10) = NULL
AS
    UPDATE vipInfo SET vip_id = @vip_id, CardNo = @CardNo, CnName = @CnName, IDCard = @IDCard, Birthday = @Birthday, Sex = @Sex, Marriage = @Marriage, Address = @Address, Email = @Email, Phone = @Phone, GetAddr = @GetAddr, Cust_type = @Cust_type, Occupation = @Occupation, Position = @Position, shp_no = @shp_no, Status = @Status, CurrMonth = @CurrMonth, PrePoints = @PrePoints, CurrPoints = @CurrPoints, vip_barcode = @vip_barcode, sale_no = @sale_no, prov = @prov, city = @city, vip_cardtype = @vip_cardtype, pickUp = @pickUp, postCode = @postCode, phoneType = @phoneType
    WHERE Id = @Id
GO

CREATE PROCEDURE UP_vipInfo_Delete
    @ID int
AS
    DELETE FROM vipInfo WHERE Id = @ID
GO

CREATE PROCEDURE UP_vipInfo_GetModel
    @ID nvarchar(50)
AS
    -- 按会员卡号
    SELECT TOP 1 * FROM vipInfo WHERE CardNo = @ID
GO

CREATE PROCEDURE UP_vipInfo_GetList
    @vipno nvarchar(50) = NULL,
    @tel nvarchar(50) = NULL,
    @idcard nvarchar(50) = NULL
AS
    -- 第3列(索引2)为卡号
    SELECT Id, vip_id, CardNo, CnName, Phone, IDCard, Birthday, Sex, vip_cardtype, CurrMonth, PrePoints, CurrPoints, shp_no, Status
    FROM vipInfo
    WHERE (isnull(@vipno, '') = '' OR CardNo = @vipno)
      AND (isnull(@tel, '') = '' OR Phone = @tel)
      AND (isnull(@idcard, '') = '' OR IDCard = @idcard)
    ORDER BY Id
GO

CREATE PROCEDURE up_vipinfo_deletedate
AS
    -- 删除外店会员(卡号前缀不是本店的)，随后由 SqlBulkCopy 重新导入
    DECLARE @remark nvarchar(50)
    SELECT TOP 1 @remark = Remark FROM Shop ORDER BY ID DESC
    DELETE FROM vipInfo WHERE substring(CardNo, 1, 5) <> isnull(@remark, '')
GO

CREATE PROCEDURE UP_vipInfo_Upload
    @no nvarchar(50) = NULL
AS
    -- 本店会员(卡号前缀为本店)，Id 不小于 @no
    DECLARE @remark nvarchar(50)
    SELECT TOP 1 @remark = Remark FROM Shop ORDER BY ID DESC
    SELECT * FROM vipInfo
    WHERE substring(CardNo, 1, 5) = isnull(@remark, '') AND Id >= convert(int, isnull(@no, '0'))
    ORDER BY Id
GO

CREATE PROCEDURE SP_Vip_Points
    @cnname varchar(50) = NULL,
    @cardno varchar(50) = NULL,
    @idcard nvarchar(50) = NULL,
    @tel nvarchar(50) = NULL,
    @currmonth decimal(18,2) = 0,
    @prepoints decimal(18,2) = 0,
    @currpoints decimal(18,2) = 0
AS
    -- 会员积分；空条件为全部，积分条件为下限
    SELECT CardNo, CnName, Phone, IDCard, vip_cardtype, CurrMonth, PrePoints, CurrPoints
    FROM vipInfo
    WHERE (isnull(@cnname, '') = '' OR CnName = @cnname)
      AND (isnull(@cardno, '') = '' OR CardNo = @cardno)
      AND (isnull(@idcard, '') = '' OR IDCard = @idcard)
      AND (isnull(@tel, '') = '' OR Phone = @tel)
      AND isnull(PrePoints, 0) >= isnull(@prepoints, 0)
      AND isnull(CurrPoints, 0) >= isnull(@currpoints, 0)
    ORDER BY CardNo
GO

-- ===== PointsRule =====
CREATE PROCEDURE UP_PointsRule_GetMaxId
AS
    DECLARE @id int
    SELECT @id = isnull(max(ID), 0) + 1 FROM PointsRule
    RETURN @id
GO

CREATE PROCEDURE UP_PointsRule_Exists
    @ID int
AS
    IF EXISTS (SELECT * FROM PointsRule WHERE ID = @ID)
        RETURN 1
    RETURN 0
GO

CREATE PROCEDURE UP_PointsRule_ADD
    @ID int,
    @RuleName nvarchar(50) = NULL,
    @Amount money = NULL,
    @Points money = NULL,
    @BeginDate datetime = NULL,
    @EndDate datetime = NULL
AS
    IF EXISTS (SELECT * FROM PointsRule WHERE RuleName = @RuleName)
    BEGIN
        UPDATE PointsRule SET Amount = @Amount, Points = @Points, BeginDate = @BeginDate, EndDate = @EndDate
        WHERE RuleName = @RuleName
        RETURN 0
    END
    INSERT INTO PointsRule (ID, RuleName, Amount, Points, BeginDate, EndDate)
    VALUES (@ID, @RuleName, @Amount, @Points, @BeginDate, @EndDate)
    RETURN @ID
GO

CREATE PROCEDURE UP_PointsRule_Update
    @ID int,
    @RuleName nvarchar(50) = NULL,
    @Amount money = NULL,
    @Points money = NULL,
    @BeginDate datetime = NULL,
    @EndDate datetime = NULL
AS
    UPDATE PointsRule SET RuleName = @RuleName, Amount = @Amount, Points = @Points, BeginDate = @BeginDate, EndDate = @EndDate
    WHERE ID = @ID
GO

CREATE PROCEDURE UP_PointsRule_Delete
    @ID int
AS
    DELETE FROM PointsRule WHERE ID = @ID
GO

CREATE PROCEDURE UP_PointsRule_GetModel
    @ID int
AS
    SELECT * FROM PointsRule WHERE ID = @ID
GO

CREATE PROCEDURE UP_PointsRule_GetList
AS
    SELECT * FROM PointsRule ORDER BY ID
GO

-- ===== Message =====
CREATE PROCEDURE UP_Message_GetMaxId
AS
    DECLARE @id int
    SELECT @id = isnull(max(Id), 0) + 1 FROM Message
    RETURN @id
GO

CREATE PROCEDURE UP_Message_Exists
    @Id int
AS
    IF EXISTS (SELECT * FROM Message WHERE Id = @Id)
        RETURN 1
    RETURN 0
GO

CREATE PROCEDURE UP_Message_ADD
    @Id int,
    @msgDate datetime = NULL,
    @MsgSend varchar(50) = NULL,
    @Msg nvarchar(1000) = NULL,
    @MsgRcv varchar(50) = NULL,
    @IsCallBack smallint = NULL,
    @Type int = NULL,
    @MsgNo nvarchar(50) = NULL
AS
    INSERT INTO Message (Id, msgDate, MsgSend, Msg, MsgRcv, IsCallBack, Type, MsgNo)
    VALUES (@Id, @msgDate, @MsgSend, @Msg, @MsgRcv, @IsCallBack, @Type, @MsgNo)
    RETURN @Id
GO

CREATE PROCEDURE UP_Message_Update
    @Id int,
    @msgDate datetime = NULL,
    @MsgSend varchar(50) = NULL,
    @Msg nvarchar(1000) = NULL,
    @MsgRcv varchar(50) = NULL,
    @IsCallBack smallint = NULL,
    @Type int = NULL,
    @MsgNo nvarchar(50) = NULL
AS
    UPDATE Message SET msgDate = @msgDate, MsgSend = @MsgSend, Msg = @Msg, MsgRcv = @MsgRcv, IsCallBack = @IsCallBack, Type = @Type, MsgNo = @MsgNo
    WHERE Id = @Id
GO

CREATE PROCEDURE UP_Message_Delete
    @Id int
AS
    DELETE FROM Message WHERE Id = @Id
GO

CREATE PROCEDURE UP_Message_GetModel
    @Id int
AS
    SELECT * FROM Message WHERE Id = @Id
GO

CREATE PROCEDURE UP_Message_GetList
    @UserId varchar(255) = NULL,
    @Type varchar(255) = NULL
AS
    -- 无参数为全部；否则为该用户发出或收到的该类型留言
    SELECT Id, msgDate, MsgSend, Msg, MsgRcv, IsCallBack, Type, MsgNo FROM Message
    WHERE (@Type IS NULL OR Type = convert(int, @Type))
      AND (@UserId IS NULL OR MsgSend = @UserId OR MsgRcv = @UserId)
    ORDER BY msgDate DESC
GO

CREATE PROCEDURE UP_Message_Upload
    @msgno nvarchar(50) = NULL
AS
    -- 本店发出的留言(Type=1)，Id 大于上次上传的 @msgno；列名同下载(Message.Add 读 id, date ...)
    SELECT Id AS id, MsgSend, MsgRcv, msgDate AS date, Msg, IsCallBack FROM Message
    WHERE Type = 1 AND Id > convert(int, isnull(@msgno, '0'))
    ORDER BY Id
GO

-- ===== MessagePermit =====
CREATE PROCEDURE UP_MessagePermit_GetMaxId
AS
    DECLARE @id int
    SELECT @id = isnull(max(Id), 0) + 1 FROM MessagePermit
    RETURN @id
GO

CREATE PROCEDURE UP_MessagePermit_Exists
    @Id int
AS
    IF EXISTS (SELECT * FROM MessagePermit WHERE Id = @Id)
        RETURN 1
    RETURN 0
GO

CREATE PROCEDURE UP_MessagePermit_ADD
    @Id int,
    @Sender nvarchar(50) = NULL,
    @Receiver nvarchar(50) = NULL,
    @shp_no nvarchar(50) = NULL,
    @RcvName nvarchar(50) = NULL,
    @Depart nvarchar(50) = NULL
AS
    IF EXISTS (SELECT * FROM MessagePermit WHERE Receiver = @Receiver)
    BEGIN
        UPDATE MessagePermit SET Sender = @Sender, shp_no = @shp_no, RcvName = @RcvName, Depart = @Depart
        WHERE Receiver = @Receiver
        RETURN 0
    END
    INSERT INTO MessagePermit (Id, Sender, Receiver, shp_no, RcvName, Depart)
    VALUES (@Id, @Sender, @Receiver, @shp_no, @RcvName, @Depart)
    RETURN @Id
GO

CREATE PROCEDURE UP_MessagePermit_Update
    @Id int,
    @Sender nvarchar(50) = NULL,
    @Receiver nvarchar(50) = NULL,
    @shp_no nvarchar(50) = NULL,
    @RcvName nvarchar(50) = NULL,
    @Depart nvarchar(50) = NULL
AS
    UPDATE MessagePermit SET Sender = @Sender, Receiver = @Receiver, shp_no = @shp_no, RcvName = @RcvName, Depart = @Depart
    WHERE Id = @Id
GO

CREATE PROCEDURE UP_MessagePermit_Delete
    @Id int
AS
    DELETE FROM MessagePermit WHERE Id = @Id
GO

CREATE PROCEDURE UP_MessagePermit_GetModel
    @Id int
AS
    SELECT * FROM MessagePermit WHERE Id = @Id
GO

CREATE PROCEDURE UP_MessagePermit_GetList
AS
    SELECT * FROM MessagePermit ORDER BY Id
GO

-- ===== SysLog =====
CREATE PROCEDURE AddSysLog
    @UserId nvarchar(50) = NULL,
    @LogInDate datetime = NULL,
    @Type tinyint = 0,
    @LastUploadNo nvarchar(50) = NULL,
    @Content nvarchar(500) = NULL
AS
    DECLARE @id int
    SELECT @id = isnull(max(ID), 0) + 1 FROM SysLog
    INSERT INTO SysLog (ID, UserId, LogInDate, Type, LastUploadNo, CreateDate, Content)
    VALUES (@id, @UserId, @LogInDate, @Type, @LastUploadNo, getdate(), @Content)
    SELECT @id AS ID
GO

CREATE PROCEDURE UP_SysLog_Exists
    @ID int
AS
    IF EXISTS (SELECT * FROM SysLog WHERE ID = @ID)
        RETURN 1
    RETURN 0
GO

CREATE PROCEDURE UP_SysLog_GetModel
    @ID int
AS
    SELECT UserId, LogInDate, Type, LastUploadNo, LogOutDate, CreateDate, Content FROM SysLog WHERE ID = @ID
GO

CREATE PROCEDURE SelectAddLastNo
    @type int
AS
    SELECT ID, LastUploadNo, LogInDate FROM SysLog WHERE Type = @type ORDER BY ID DESC
GO

-- ===== timecard =====
CREATE PROCEDURE UP_timecard_GetMaxId
AS
    DECLARE @id int
    SELECT @id = isnull(max(Id), 0) + 1 FROM timecard
    RETURN @id
GO

CREATE PROCEDURE UP_timecard_Exists
    @Id int
AS
    IF EXISTS (SELECT * FROM timecard WHERE Id = @Id)
        RETURN 1
    RETURN 0
GO

CREATE PROCEDURE UP_timecard_ADD
    @Id int,
    @stime datetime = NULL,
    @name nvarchar(50) = NULL,
    @topic nvarchar(100) = NULL,
    @des nvarchar(500) = NULL,
    @Type int = NULL
AS
    INSERT INTO timecard (Id, stime, name, topic, des, Type)
    VALUES (@Id, @stime, @name, @topic, @des, @Type)
    RETURN @Id
GO

CREATE PROCEDURE UP_timecard_Update
    @Id int,
    @stime datetime = NULL,
    @name nvarchar(50) = NULL,
    @topic nvarchar(100) = NULL,
    @des nvarchar(500) = NULL,
    @Type int = NULL
AS
    UPDATE timecard SET stime = @stime, name = @name, topic = @topic, des = @des, Type = @Type
    WHERE Id = @Id
GO

CREATE PROCEDURE UP_timecard_Delete
    @Id int
AS
    DELETE FROM timecard WHERE Id = @Id
GO

CREATE PROCEDURE UP_timecard_GetModel
    @Id int
AS
    SELECT * FROM timecard WHERE Id = @Id
GO

CREATE PROCEDURE UP_timecard_GetList
    @UserId varchar(255) = NULL,
    @Type varchar(255) = NULL
AS
    SELECT * FROM timecard
    WHERE (@Type IS NULL OR Type = convert(int, @Type))
      AND (@UserId IS NULL OR name = @UserId)
    ORDER BY stime DESC
GO

CREATE PROCEDURE UP_timecard_Upload
    @no nvarchar(50) = NULL
AS
    SELECT Id, stime, name, topic, des FROM timecard WHERE Id >= convert(int, isnull(@no, '0')) ORDER BY Id
GO

-- ===== PosType =====
CREATE PROCEDURE UP_PosType_GetMaxId
AS
    DECLARE @id int
    SELECT @id = isnull(max(Id), 0) + 1 FROM PosType
    RETURN @id
GO

CREATE PROCEDURE UP_PosType_Exists
    @Id int
AS
    IF EXISTS (SELECT * FROM PosType WHERE Id = @Id)
        RETURN 1
    RETURN 0
GO

CREATE PROCEDURE UP_PosType_ADD
    @Id int,
    @Name nvarchar(50) = NULL,
    @Type nvarchar(50) = NULL
AS
    INSERT INTO PosType (Id, Name, Type)
    VALUES (@Id, @Name, @Type)
    RETURN @Id
GO

CREATE PROCEDURE UP_PosType_Update
    @Id int,
    @Name nvarchar(50) = NULL,
    @Type nvarchar(50) = NULL
AS
    UPDATE PosType SET Name = @Name, Type = @Type
    WHERE Id = @Id
GO

CREATE PROCEDURE UP_PosType_Delete
    @Id int
AS
    DELETE FROM PosType WHERE Id = @Id
GO

CREATE PROCEDURE UP_PosType_GetModel
    @Id int
AS
    SELECT * FROM PosType WHERE Id = @Id
GO

CREATE PROCEDURE UP_PosType_GetList
AS
    SELECT * FROM PosType ORDER BY Id
GO

CREATE PROCEDURE UP_PosType_GetMaxNoList
AS
    SELECT Type, max(Id) AS MaxId FROM PosType GROUP BY Type
GO

-- ===== 分页 =====
CREATE PROCEDURE UP_GetRecordByPage
    @tblName varchar(255),
    @fldName varchar(255),
    @PageSize int = 10,
    @PageIndex int = 1,
    @IsReCount bit = 0,
    @OrderType bit = 0,
    @strWhere varchar(1000) = ''
AS
    -- 第 @PageIndex 页(从1开始)：TOP + NOT IN；@IsReCount=1 时只返回总数
    DECLARE @sql varchar(4000)
    DECLARE @order varchar(10)
    DECLARE @where varchar(1100)
    DECLARE @and varchar(1100)
    SET @order = ' ASC'
    IF @OrderType = 1
        SET @order = ' DESC'
    SET @where = ''
    SET @and = ''
    IF isnull(@strWhere, '') <> ''
    BEGIN
        SET @where = ' WHERE ' + @strWhere
        SET @and = ' AND (' + @strWhere + ')'
    END
    IF @IsReCount = 1
        SET @sql = 'SELECT count(*) AS Total FROM [' + @tblName + ']' + @where
    ELSE IF @PageIndex <= 1
        SET @sql = 'SELECT TOP ' + convert(varchar(10), @PageSize) + ' * FROM [' + @tblName + ']' + @where
            + ' ORDER BY [' + @fldName + ']' + @order
    ELSE
        SET @sql = 'SELECT TOP ' + convert(varchar(10), @PageSize) + ' * FROM [' + @tblName + '] WHERE [' + @fldName + '] NOT IN (SELECT TOP '
            + convert(varchar(10), @PageSize * (@PageIndex - 1)) + ' [' + @fldName + '] FROM [' + @tblName + ']' + @where
            + ' ORDER BY [' + @fldName + ']' + @order + ')' + @and + ' ORDER BY [' + @fldName + ']' + @order
    exec(@sql)
GO

-- 销售部分的表与存储过程。
-- Sales.Flag 同客户端 SaleType: 0 销售, 1 挂单, 2 退公司, 3 退店, 4 预售。
-- 预售单存于 Sales(Flag=4) 与 SaleDetail；Status: NEW 制单, POSTED 已付清。
-- 单号 = 店号 + yyyyMMdd + 4 位流水(销售与预售共用流水)。
-- 日期范围按天比较，含首尾两天。

-- ========== 表 ==========

-- 列顺序: ID 必须是第 1 列, No 第 2 列(日结打印按位置读 d[1])
CREATE TABLE Sales (
    ID int NOT NULL PRIMARY KEY,
    [No] nvarchar(50) NOT NULL,
    SaleDate datetime NULL DEFAULT getdate(),
    Quantity int NULL DEFAULT 0,
    SumAgio decimal(18,4) NULL DEFAULT 1,
    TotalMoney money NULL DEFAULT 0,
    RCVMoney money NULL DEFAULT 0,
    Saller nvarchar(50) NULL,
    UserName nvarchar(50) NULL,
    VipNo nvarchar(50) NULL,
    Remark nvarchar(500) NULL,
    Flag int NOT NULL DEFAULT 0,
    IsCreditCard char(1) NULL DEFAULT '0',
    PinNo nvarchar(100) NULL,
    Images image NULL,
    CustomerName nvarchar(50) NULL,
    Mobile nvarchar(50) NULL,
    Status nvarchar(20) NULL,
    PrePayMoney money NULL DEFAULT 0
)
GO

-- No: 销售行为本单号，退货行为原销售单号
CREATE TABLE SaleDetail (
    ID int NOT NULL PRIMARY KEY,
    SaleNo nvarchar(50) NOT NULL,
    [No] nvarchar(50) NULL,
    CargoNo nvarchar(50) NULL,
    Color nvarchar(50) NULL,
    Size nvarchar(50) NULL,
    Quantity int NULL DEFAULT 0,
    Price money NULL DEFAULT 0,
    Agio decimal(18,4) NULL DEFAULT 1,
    Total money NULL DEFAULT 0,
    ReceTotal money NULL DEFAULT 0,
    unitPoint decimal(18,2) NULL DEFAULT 0,
    totalPoint decimal(18,2) NULL DEFAULT 0,
    flag int NULL DEFAULT 0
)
GO

-- 打折销售单(预售单详细信息)，Flag='1' 已转为销售单，Flag1='1' 材质已上传
CREATE TABLE Sales_Single (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [NO] nvarchar(50) NOT NULL,
    SaleDate datetime NULL DEFAULT getdate(),
    Total decimal(18,2) NULL DEFAULT 0,
    SumPrice money NULL DEFAULT 0,
    Saller nvarchar(50) NULL,
    Remark nvarchar(500) NULL,
    RcvMoney money NULL DEFAULT 0,
    TotalMoney money NULL DEFAULT 0,
    VipNo nvarchar(50) NULL,
    Flag char(1) NULL DEFAULT '0',
    Flag1 char(1) NULL DEFAULT '0'
)
GO

CREATE TABLE Sales_Single_Detail (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    SalesNo nvarchar(50) NOT NULL,
    CargoNo nvarchar(50) NULL,
    Color nvarchar(50) NULL,
    Size nvarchar(50) NULL,
    Quantity int NULL DEFAULT 0,
    Price money NULL DEFAULT 0,
    Agio decimal(18,4) NULL DEFAULT 1,
    Total money NULL DEFAULT 0,
    ReceTotal money NULL DEFAULT 0,
    Flag char(1) NULL DEFAULT '0'
)
GO

-- 列顺序固定(AttendClass 与 Model.CouponDtl 按位置插入)
CREATE TABLE CouponDtl (
    CouponDtlID uniqueidentifier NOT NULL PRIMARY KEY,
    VipNo nvarchar(50) NULL,
    BarCode nvarchar(50) NULL,
    Price money NULL DEFAULT 0,
    [Status] nvarchar(20) NULL,
    BillNo nvarchar(50) NULL,
    CouponID uniqueidentifier NULL
)
GO

-- ========== Sales ==========

CREATE PROCEDURE UP_Sales_GetMaxId
AS
    DECLARE @id int
    SELECT @id = max(ID) FROM Sales
    RETURN isnull(@id, 0) + 1
GO

CREATE PROCEDURE UP_Sales_Exists
@no nvarchar(50)
AS
    IF EXISTS (SELECT ID FROM Sales WHERE [No] = @no)
        RETURN 1
    RETURN 0
GO

CREATE PROCEDURE UP_Sales_Existsno
@no nvarchar(50)
AS
    DECLARE @n int
    SELECT @n = count(*) FROM Sales WHERE [No] = @no
    RETURN @n
GO

CREATE PROCEDURE UP_Sales_todayno
@no nvarchar(50)
AS
    DECLARE @n int
    SELECT @n = count(*) FROM Sales WHERE [No] LIKE @no + '%'
    RETURN @n
GO

-- 不给店号时取最后一个下载的店铺
CREATE PROCEDURE UP_Sales_GetSaleNo
@shpno nvarchar(50) = NULL
AS
    DECLARE @prefix nvarchar(50)
    DECLARE @n int
    IF @shpno IS NULL
        SELECT TOP 1 @shpno = [NO] FROM Shop ORDER BY ID DESC
    SET @prefix = isnull(@shpno, '') + convert(varchar(8), getdate(), 112)
    SELECT @n = count(*) FROM Sales WHERE [No] LIKE @prefix + '%'
    SELECT @prefix + substring(convert(varchar(10), 10001 + @n), 2, 4) AS [No]
GO

CREATE PROCEDURE UP_Sales_ADD
@ID int,
@No nvarchar(50),
@Quantity int = 0,
@SumAgio decimal(18,4) = 1,
@TotalMoney money = 0,
@RcvMoney money = 0,
@Saller nvarchar(50) = NULL,
@UserName nvarchar(50) = NULL,
@VipNo nvarchar(50) = NULL,
@Remark nvarchar(500) = NULL,
@Flag int = 0,
@IsCreditCard char(1) = '0'
AS
    INSERT INTO Sales (ID, [No], SaleDate, Quantity, SumAgio, TotalMoney, RCVMoney, Saller, UserName, VipNo, Remark, Flag, IsCreditCard)
    VALUES (@ID, @No, getdate(), @Quantity, @SumAgio, @TotalMoney, @RcvMoney, @Saller, @UserName, @VipNo, @Remark, @Flag, @IsCreditCard)
GO

CREATE PROCEDURE UP_Sales_Update
@ID int,
@No nvarchar(50),
@Quantity int = 0,
@SumAgio decimal(18,4) = 1,
@TotalMoney money = 0,
@RcvMoney money = 0,
@Saller nvarchar(50) = NULL,
@UserName nvarchar(50) = NULL,
@VipNo nvarchar(50) = NULL,
@Remark nvarchar(500) = NULL,
@Flag int = 0,
@IsCreditCard char(1) = '0'
AS
    UPDATE Sales SET [No] = @No, Quantity = @Quantity, SumAgio = @SumAgio, TotalMoney = @TotalMoney, RCVMoney = @RcvMoney,
        Saller = @Saller, UserName = @UserName, VipNo = @VipNo, Remark = @Remark, Flag = @Flag, IsCreditCard = @IsCreditCard
    WHERE ID = @ID
GO

-- 连同明细删除；不给 @flag 时不限类型
CREATE PROCEDURE UP_Sales_Delete
@no nvarchar(50),
@flag int = NULL
AS
    IF EXISTS (SELECT ID FROM Sales WHERE [No] = @no AND Flag = isnull(@flag, Flag))
    BEGIN
        DELETE FROM SaleDetail WHERE SaleNo = @no
        DELETE FROM Sales WHERE [No] = @no AND Flag = isnull(@flag, Flag)
    END
GO

CREATE PROCEDURE UP_Sales_GetModel
@ID int
AS
    SELECT ID, [No], SaleDate, Quantity, SumAgio, TotalMoney, RCVMoney, Saller, UserName, VipNo, Remark, Flag, IsCreditCard
    FROM Sales WHERE ID = @ID
GO

-- 表0 单据，表1 明细；参数都可不给
CREATE PROCEDURE UP_Sales_GetList
@flag int = NULL,
@cargono nvarchar(50) = NULL,
@color nvarchar(50) = NULL,
@size nvarchar(50) = NULL,
@saleno nvarchar(50) = NULL,
@sdate datetime = '1900-01-01',
@edate datetime = '9999-12-31'
AS
    SELECT s.ID, s.[No], s.SaleDate, s.Quantity, s.SumAgio, s.TotalMoney, s.RCVMoney, s.Saller, s.UserName, s.VipNo, s.Remark, s.Flag, s.IsCreditCard
    FROM Sales s
    WHERE s.Flag = isnull(@flag, s.Flag) AND s.[No] LIKE isnull(@saleno, '') + '%'
        AND convert(varchar(10), s.SaleDate, 120) BETWEEN convert(varchar(10), @sdate, 120) AND convert(varchar(10), @edate, 120)
    ORDER BY s.ID
    SELECT d.ID, d.SaleNo, d.[No], d.CargoNo, d.Color, d.Size, d.Quantity, d.Price, d.Agio, d.Total, d.ReceTotal, d.unitPoint, d.totalPoint, d.flag
    FROM SaleDetail d JOIN Sales s ON d.SaleNo = s.[No]
    WHERE s.Flag = isnull(@flag, s.Flag) AND s.[No] LIKE isnull(@saleno, '') + '%'
        AND convert(varchar(10), s.SaleDate, 120) BETWEEN convert(varchar(10), @sdate, 120) AND convert(varchar(10), @edate, 120)
        AND d.CargoNo LIKE isnull(@cargono, '') + '%' AND d.Color LIKE isnull(@color, '') + '%' AND d.Size LIKE isnull(@size, '') + '%'
    ORDER BY d.ID
GO

CREATE PROCEDURE UP_Sales_GetSalenoList
AS
    SELECT [No] FROM Sales ORDER BY ID
GO

-- 上传：@no 为上次上传的最后单号，取其后(ID 更大)的单据；表0 单据(No)，表1 明细(SaleNo)
CREATE PROCEDURE UP_Sales_Upload
@flag int = 0,
@no nvarchar(50) = ''
AS
    DECLARE @id int
    SELECT @id = ID FROM Sales WHERE [No] = @no
    SET @id = isnull(@id, 0)
    SELECT ID, [No], SaleDate, Quantity, SumAgio, TotalMoney, RCVMoney, Saller, UserName, VipNo, Remark, Flag, IsCreditCard, PinNo
    FROM Sales WHERE Flag = @flag AND ID > @id
    ORDER BY ID
    SELECT d.ID, d.SaleNo, d.[No], d.CargoNo, d.Color, d.Size, d.Quantity, d.Price, d.Agio, d.Total, d.ReceTotal, d.unitPoint, d.totalPoint, d.flag
    FROM SaleDetail d JOIN Sales s ON d.SaleNo = s.[No]
    WHERE s.Flag = @flag AND s.ID > @id
    ORDER BY d.ID
GO

-- 商品销售排行(FrmRpt salesort)
CREATE PROCEDURE UP_Sales_GetSalesListSort
@sdate datetime = '1900-01-01',
@edate datetime = '9999-12-31'
AS
    SELECT d.CargoNo, sum(d.Quantity) AS Quantity, sum(d.ReceTotal) AS ReceTotal
    FROM SaleDetail d JOIN Sales s ON d.SaleNo = s.[No]
    WHERE s.Flag = 0
        AND convert(varchar(10), s.SaleDate, 120) BETWEEN convert(varchar(10), @sdate, 120) AND convert(varchar(10), @edate, 120)
    GROUP BY d.CargoNo
    ORDER BY sum(d.Quantity) DESC
GO

-- 1 已付款(销售单无状态即已付；预售单 POSTED)
CREATE PROCEDURE UP_Sales_CheckSOIsPay
@no nvarchar(50)
AS
    IF EXISTS (SELECT ID FROM Sales WHERE [No] = @no AND isnull(Status, 'POSTED') = 'POSTED')
        RETURN 1
    RETURN 0
GO

CREATE PROCEDURE UP_Sales_GetCount
@no nvarchar(50),
@flag int = 0
AS
    DECLARE @n int
    SELECT @n = count(*) FROM Sales WHERE [No] LIKE @no + '%' AND Flag = @flag
    RETURN @n
GO

-- 原销售单已退(退店)数量
CREATE PROCEDURE UP_Sales_GetOldCount
@no nvarchar(50)
AS
    DECLARE @n int
    SELECT @n = sum(d.Quantity) FROM SaleDetail d JOIN Sales s ON d.SaleNo = s.[No]
    WHERE s.Flag = 3 AND d.[No] = @no
    RETURN isnull(@n, 0)
GO

-- ========== SaleDetail ==========

CREATE PROCEDURE UP_SaleDetail_GetMaxId
AS
    DECLARE @id int
    SELECT @id = max(ID) FROM SaleDetail
    RETURN isnull(@id, 0) + 1
GO

CREATE PROCEDURE UP_SaleDetail_Exists
@ID int
AS
    IF EXISTS (SELECT ID FROM SaleDetail WHERE ID = @ID)
        RETURN 1
    RETURN 0
GO

CREATE PROCEDURE UP_SaleDetail_ADD
@ID int,
@No nvarchar(50) = NULL,
@SaleNo nvarchar(50),
@CargoNo nvarchar(50) = NULL,
@Color nvarchar(50) = NULL,
@Size nvarchar(50) = NULL,
@Quantity int = 0,
@Price money = 0,
@Agio decimal(18,4) = 1,
@Total money = 0,
@ReceTotal money = 0,
@unitPoint decimal(18,2) = 0,
@totalPoint decimal(18,2) = 0,
@flag int = 0
AS
    INSERT INTO SaleDetail (ID, SaleNo, [No], CargoNo, Color, Size, Quantity, Price, Agio, Total, ReceTotal, unitPoint, totalPoint, flag)
    VALUES (@ID, @SaleNo, isnull(@No, @SaleNo), @CargoNo, @Color, @Size, @Quantity, @Price, @Agio, @Total, @ReceTotal, @unitPoint, @totalPoint, @flag)
GO

CREATE PROCEDURE UP_SaleDetail_Update
@ID int,
@No nvarchar(50) = NULL,
@SaleNo nvarchar(50),
@CargoNo nvarchar(50) = NULL,
@Color nvarchar(50) = NULL,
@Size nvarchar(50) = NULL,
@Quantity int = 0,
@Price money = 0,
@Agio decimal(18,4) = 1,
@Total money = 0,
@ReceTotal money = 0,
@unitPoint decimal(18,2) = 0,
@totalPoint decimal(18,2) = 0,
@flag int = 0
AS
    UPDATE SaleDetail SET SaleNo = @SaleNo, [No] = isnull(@No, @SaleNo), CargoNo = @CargoNo, Color = @Color, Size = @Size,
        Quantity = @Quantity, Price = @Price, Agio = @Agio, Total = @Total, ReceTotal = @ReceTotal,
        unitPoint = @unitPoint, totalPoint = @totalPoint, flag = @flag
    WHERE ID = @ID
GO

CREATE PROCEDURE UP_SaleDetail_Delete
@SaleNo nvarchar(50)
AS
    DELETE FROM SaleDetail WHERE SaleNo = @SaleNo
GO

CREATE PROCEDURE UP_SaleDetail_GetModel
@ID int
AS
    SELECT ID, SaleNo, [No], CargoNo, Color, Size, Quantity, Price, Agio, Total, ReceTotal, unitPoint, totalPoint, flag
    FROM SaleDetail WHERE ID = @ID
GO

CREATE PROCEDURE UP_SaleDetail_GetList
@SaleNo nvarchar(50) = NULL
AS
    SELECT ID, SaleNo, [No], CargoNo, Color, Size, Quantity, Price, Agio, Total, ReceTotal, unitPoint, totalPoint, flag
    FROM SaleDetail WHERE SaleNo = isnull(@SaleNo, SaleNo)
    ORDER BY ID
GO

-- 尚未完成批发出库(flag=0)的明细
CREATE PROCEDURE UP_SaleDetail_GetUntradeList
@SaleNo nvarchar(50)
AS
    SELECT ID, SaleNo, [No], CargoNo, Color, Size, Quantity, Price, Agio, Total, ReceTotal, unitPoint, totalPoint, flag
    FROM SaleDetail WHERE SaleNo = @SaleNo AND isnull(flag, 0) = 0
    ORDER BY ID
GO

-- ========== PreSales (Sales.Flag=4) ==========

CREATE PROCEDURE UP_PreSales_GetMaxId
AS
    DECLARE @id int
    SELECT @id = max(ID) FROM Sales
    RETURN isnull(@id, 0) + 1
GO

CREATE PROCEDURE UP_PreSales_Exists
@no nvarchar(50)
AS
    IF EXISTS (SELECT ID FROM Sales WHERE [No] = @no AND Flag = 4)
        RETURN 1
    RETURN 0
GO

CREATE PROCEDURE UP_PreSales_Existsno
@no nvarchar(50)
AS
    DECLARE @n int
    SELECT @n = count(*) FROM Sales WHERE [No] = @no AND Flag = 4
    RETURN @n
GO

CREATE PROCEDURE UP_PreSales_todayno
@no nvarchar(50)
AS
    DECLARE @n int
    SELECT @n = count(*) FROM Sales WHERE [No] LIKE @no + '%' AND Flag = 4
    RETURN @n
GO

-- 表0 新单号(No)，表1 空明细表(预售表格的数据源，列顺序固定)
CREATE PROCEDURE UP_PreSales_GetSaleNo
@shpno nvarchar(50) = NULL
AS
    DECLARE @prefix nvarchar(50)
    DECLARE @n int
    IF @shpno IS NULL
        SELECT TOP 1 @shpno = [NO] FROM Shop ORDER BY ID DESC
    SET @prefix = isnull(@shpno, '') + convert(varchar(8), getdate(), 112)
    SELECT @n = count(*) FROM Sales WHERE [No] LIKE @prefix + '%'
    SELECT @prefix + substring(convert(varchar(10), 10001 + @n), 2, 4) AS [No]
    SELECT CargoNo, Color, Size, Price, Agio, Quantity, Total, ReceTotal, unitPoint, totalPoint
    FROM SaleDetail WHERE 1 = 0
GO

-- 总金额存 TotalMoney，折后金额存 RCVMoney；重复保存同一单号时替换原单及明细
CREATE PROCEDURE UP_PreSales_ADD
@ID int,
@No nvarchar(50),
@Quantity int = 0,
@SumAgio decimal(18,4) = 1,
@RcvMoney money = 0,
@UserName nvarchar(50) = NULL,
@VipNo nvarchar(50) = NULL,
@Remark nvarchar(500) = NULL,
@Flag int = 4,
@SumPrice money = 0,
@CustomerName nvarchar(50) = NULL,
@Mobile nvarchar(50) = NULL,
@Status nvarchar(20) = 'NEW',
@PrePayMoney money = 0
AS
    IF EXISTS (SELECT ID FROM Sales WHERE [No] = @No AND Flag = @Flag)
    BEGIN
        DELETE FROM SaleDetail WHERE SaleNo = @No
        DELETE FROM Sales WHERE [No] = @No AND Flag = @Flag
    END
    INSERT INTO Sales (ID, [No], SaleDate, Quantity, SumAgio, TotalMoney, RCVMoney, UserName, VipNo, Remark, Flag, CustomerName, Mobile, Status, PrePayMoney)
    VALUES (@ID, @No, getdate(), @Quantity, @SumAgio, @SumPrice, @RcvMoney, @UserName, @VipNo, @Remark, @Flag, @CustomerName, @Mobile, @Status, @PrePayMoney)
GO

CREATE PROCEDURE UP_PreSales_Update
@ID int,
@No nvarchar(50),
@Quantity int = 0,
@SumAgio decimal(18,4) = 1,
@RcvMoney money = 0,
@UserName nvarchar(50) = NULL,
@VipNo nvarchar(50) = NULL,
@Remark nvarchar(500) = NULL,
@Flag int = 4,
@SumPrice money = 0,
@CustomerName nvarchar(50) = NULL,
@Mobile nvarchar(50) = NULL,
@Status nvarchar(20) = 'NEW',
@PrePayMoney money = 0
AS
    UPDATE Sales SET [No] = @No, Quantity = @Quantity, SumAgio = @SumAgio, TotalMoney = @SumPrice, RCVMoney = @RcvMoney,
        UserName = @UserName, VipNo = @VipNo, Remark = @Remark, Flag = @Flag, CustomerName = @CustomerName,
        Mobile = @Mobile, Status = @Status, PrePayMoney = @PrePayMoney
    WHERE ID = @ID
GO

CREATE PROCEDURE UP_PreSales_Delete
@no nvarchar(50),
@flag int = 4
AS
    IF EXISTS (SELECT ID FROM Sales WHERE [No] = @no AND Flag = @flag)
    BEGIN
        DELETE FROM SaleDetail WHERE SaleNo = @no
        DELETE FROM Sales WHERE [No] = @no AND Flag = @flag
    END
GO

CREATE PROCEDURE UP_PreSales_GetModel
@ID int
AS
    SELECT ID, [No], Quantity, SumAgio, RCVMoney AS RcvMoney, UserName, VipNo, Remark, Flag, TotalMoney AS SumPrice,
        CustomerName, Mobile, Status, PrePayMoney
    FROM Sales WHERE ID = @ID
GO

-- 表0 单据(No, VipNo, SumAgio, RcvMoney, SumPrice, Remark, CustomerName, Mobile, PrePayMoney)，
-- 表1 明细，列 3-9 为 Price..totalPoint(表格按位置计算)，SaleNo 放最后
CREATE PROCEDURE UP_PreSales_GetList
@flag int = 4,
@cargono nvarchar(50) = NULL,
@color nvarchar(50) = NULL,
@size nvarchar(50) = NULL,
@saleno nvarchar(50) = NULL,
@custname nvarchar(50) = NULL,
@mobile nvarchar(50) = NULL,
@sdate datetime = '1900-01-01',
@edate datetime = '9999-12-31'
AS
    SELECT s.[No], s.VipNo, s.SumAgio, s.RCVMoney AS RcvMoney, s.TotalMoney AS SumPrice, s.Remark, s.CustomerName, s.Mobile,
        s.PrePayMoney, s.Status, s.SaleDate
    FROM Sales s
    WHERE s.Flag = @flag AND s.[No] LIKE isnull(@saleno, '') + '%'
        AND isnull(s.CustomerName, '') LIKE '%' + isnull(@custname, '') + '%' AND isnull(s.Mobile, '') LIKE isnull(@mobile, '') + '%'
        AND convert(varchar(10), s.SaleDate, 120) BETWEEN convert(varchar(10), @sdate, 120) AND convert(varchar(10), @edate, 120)
    ORDER BY s.ID
    SELECT d.CargoNo, d.Color, d.Size, d.Price, d.Agio, d.Quantity, d.Total, d.ReceTotal, d.unitPoint, d.totalPoint, d.SaleNo
    FROM SaleDetail d JOIN Sales s ON d.SaleNo = s.[No]
    WHERE s.Flag = @flag AND s.[No] LIKE isnull(@saleno, '') + '%'
        AND isnull(s.CustomerName, '') LIKE '%' + isnull(@custname, '') + '%' AND isnull(s.Mobile, '') LIKE isnull(@mobile, '') + '%'
        AND convert(varchar(10), s.SaleDate, 120) BETWEEN convert(varchar(10), @sdate, 120) AND convert(varchar(10), @edate, 120)
        AND d.CargoNo LIKE isnull(@cargono, '') + '%' AND d.Color LIKE isnull(@color, '') + '%' AND d.Size LIKE isnull(@size, '') + '%'
    ORDER BY d.ID
GO

-- 0 已付清(Status=POSTED)，1 未付清
CREATE PROCEDURE UP_PreSales_IsPayFinish
@no nvarchar(50)
AS
    IF EXISTS (SELECT ID FROM Sales WHERE [No] = @no AND Flag = 4 AND Status = 'POSTED')
        RETURN 0
    RETURN 1
GO

-- 1 本店该预售单已付清
CREATE PROCEDURE UP_PreSales_IsPay
@no nvarchar(50),
@shpno nvarchar(50) = ''
AS
    IF EXISTS (SELECT ID FROM Sales WHERE [No] = @no AND [No] LIKE isnull(@shpno, '') + '%' AND Flag = 4 AND Status = 'POSTED')
        RETURN 1
    RETURN 0
GO

-- ========== 报表(SQLServerDAL/Report.cs, vipInfo.cs) ==========
-- 只统计销售单(Flag=0)；会员按 Sales.VipNo = vipInfo.CardNo

-- 会员消费明细
CREATE PROCEDURE RptSelectVipSaleInfo
@vipno nvarchar(50) = '',
@tel nvarchar(50) = '',
@idcard nvarchar(50) = '',
@dateafter datetime = '1900-01-01',
@datebefore datetime = '9999-12-31'
AS
    SELECT s.VipNo, s.[No] AS SaleNo, s.SaleDate, d.CargoNo, d.Color, d.Size, d.Price, d.Agio, d.Quantity, d.ReceTotal
    FROM Sales s JOIN SaleDetail d ON d.SaleNo = s.[No] JOIN vipInfo v ON v.CardNo = s.VipNo
    WHERE s.Flag = 0 AND s.VipNo LIKE isnull(@vipno, '') + '%'
        AND isnull(v.Phone, '') LIKE isnull(@tel, '') + '%' AND isnull(v.IDCard, '') LIKE isnull(@idcard, '') + '%'
        AND convert(varchar(10), s.SaleDate, 120) BETWEEN convert(varchar(10), @dateafter, 120) AND convert(varchar(10), @datebefore, 120)
    ORDER BY s.VipNo, s.ID, d.ID
GO

-- 会员购买商品排行(Price 为单价，FrmRpt 按 Price×Quantity 合计)
CREATE PROCEDURE RptSelectVipSaleInfoSort
@vipno nvarchar(50) = '',
@tel nvarchar(50) = '',
@idcard nvarchar(50) = '',
@dateafter datetime = '1900-01-01',
@datebefore datetime = '9999-12-31'
AS
    SELECT d.CargoNo, d.Price, sum(d.Quantity) AS Quantity, sum(d.ReceTotal) AS ReceTotal
    FROM Sales s JOIN SaleDetail d ON d.SaleNo = s.[No] JOIN vipInfo v ON v.CardNo = s.VipNo
    WHERE s.Flag = 0 AND s.VipNo LIKE isnull(@vipno, '') + '%'
        AND isnull(v.Phone, '') LIKE isnull(@tel, '') + '%' AND isnull(v.IDCard, '') LIKE isnull(@idcard, '') + '%'
        AND convert(varchar(10), s.SaleDate, 120) BETWEEN convert(varchar(10), @dateafter, 120) AND convert(varchar(10), @datebefore, 120)
    GROUP BY d.CargoNo, d.Price
    ORDER BY sum(d.Quantity) DESC
GO

-- 销售明细
CREATE PROCEDURE RptSelectSaleDetail
@dateafter datetime = '1900-01-01',
@datebefore datetime = '9999-12-31'
AS
    SELECT s.[No] AS SaleNo, s.SaleDate, s.Saller, s.VipNo, d.CargoNo, d.Color, d.Size, d.Price, d.Agio, d.Quantity, d.Total, d.ReceTotal
    FROM Sales s JOIN SaleDetail d ON d.SaleNo = s.[No]
    WHERE s.Flag = 0
        AND convert(varchar(10), s.SaleDate, 120) BETWEEN convert(varchar(10), @dateafter, 120) AND convert(varchar(10), @datebefore, 120)
    ORDER BY s.ID, d.ID
GO

-- 营业员业绩(按营业员、货号)
CREATE PROCEDURE RptSelectYeJi
@dateafter datetime = '1900-01-01',
@datebefore datetime = '9999-12-31'
AS
    SELECT s.Saller, d.CargoNo, sum(d.Quantity) AS Quantity, sum(d.ReceTotal) AS ReceTotal
    FROM Sales s JOIN SaleDetail d ON d.SaleNo = s.[No]
    WHERE s.Flag = 0
        AND convert(varchar(10), s.SaleDate, 120) BETWEEN convert(varchar(10), @dateafter, 120) AND convert(varchar(10), @datebefore, 120)
    GROUP BY s.Saller, d.CargoNo
    ORDER BY s.Saller, d.CargoNo
GO

-- Fingerprint clock-in (FrmFinger, FrmFinger1, FrmFingerRegist, FrmFingerAttend, FrmFingerProgess[2016])
-- and the attendance tables AttendClass reads. Schedules, overtime and the report procedure
-- WorkAttendInfo_select follow below (they rely on WorkAttendInfo and on the punch time
-- column WorkAttendDetail.RDate defined here); WorkAttendOverTime is above.

-- ===== WorkAttendInfo: employees on the clock, with their fingerprint =====
-- Filled from Employee by AttendClass.GetEmployeeData (FrmFingerRegist on load): EmpID = Employee.ID,
-- UserName, CnName, ShopName (insert sends FingerTemp and RDate NULL, and no ID).
-- FingerTemp: the reader's template string (GetTemplateAsString), NULL = not enrolled; written by
-- FrmFingerRegist.SaveFinger, read by FrmFinger/FrmFinger1 "select FingerTemp,ID,CnName" (by position).
-- RDate: when the finger was enrolled. (A ZK template string is 1-3 KB; nvarchar(4000) holds it.)
CREATE TABLE WorkAttendInfo (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    EmpID int NULL,
    UserName nvarchar(50) NULL,
    CnName nvarchar(50) NULL,
    ShopName nvarchar(100) NULL,
    FingerTemp nvarchar(4000) NULL,
    RDate datetime NULL
)
GO

-- ===== WorkAttendDetail: one row per punch =====
-- FrmFinger inserts (WAI_ID, CnName, Class, Reason); FrmFinger1 also img (PNG bytes of the camera frame,
-- a single 0 byte when there is no camera). No time is sent: RDate is the punch time, from its default.
-- Class is the chosen punch type (早班开始 … 加班结束). ID is the upload number (see below).
CREATE TABLE WorkAttendDetail (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    WAI_ID int NOT NULL,
    CnName nvarchar(50) NULL,
    Class nvarchar(50) NULL,
    Reason nvarchar(200) NULL,
    RDate datetime NOT NULL DEFAULT getdate(),
    img image NULL
)
GO

-- ===== Upload of punches (AttendClass.GetAttendDetailData / GetAttendDetailData2016) =====
-- No parameters: the punches not yet uploaded are those whose ID is above the last number head office
-- answered, which FrmFingerProgess / FrmFingerProgess2016 record in SysLog with Type 5
-- (enumLastUploadkind.timecard) after a successful upload. A failed upload records nothing, so its
-- punches go with the next one. The first column is ID: head office answers the highest ID received.
CREATE PROCEDURE WorkAttendInfo_UploadDetailData
AS
    DECLARE @LastNo nvarchar(50)
    DECLARE @LastID int
    SET @LastNo = (SELECT TOP 1 LastUploadNo FROM SysLog WHERE Type = 5 ORDER BY ID DESC)
    SET @LastID = 0
    IF isnumeric(@LastNo) = 1
        SET @LastID = CAST(@LastNo AS int)
    SELECT d.ID, i.EmpID, i.UserName, d.CnName, i.ShopName, d.Class, d.Reason, d.RDate
    FROM WorkAttendDetail d
    LEFT JOIN WorkAttendInfo i ON i.ID = d.WAI_ID
    WHERE d.ID > @LastID
    ORDER BY d.ID
GO

-- The same punches with the photo (FrmFinger1, kind "timecard2016"); same last number.
CREATE PROCEDURE WorkAttendInfo_UploadDetailData2016
AS
    DECLARE @LastNo nvarchar(50)
    DECLARE @LastID int
    SET @LastNo = (SELECT TOP 1 LastUploadNo FROM SysLog WHERE Type = 5 ORDER BY ID DESC)
    SET @LastID = 0
    IF isnumeric(@LastNo) = 1
        SET @LastID = CAST(@LastNo AS int)
    SELECT d.ID, i.EmpID, i.UserName, d.CnName, i.ShopName, d.Class, d.Reason, d.RDate, d.img
    FROM WorkAttendDetail d
    LEFT JOIN WorkAttendInfo i ON i.ID = d.WAI_ID
    WHERE d.ID > @LastID
    ORDER BY d.ID
GO

-- ===== Office attendance (AttendClass.GetInvenMainData1 / GetLastUploadNo1; no caller yet) =====
-- "select (select AreaNO from dbo.OfficeMain) as off_no, ErpID as emp_no, a.Name as emp_cname,
--  ReDate as atten_date from dbo.OfficeAttTime as a left join dbo.OfficeInfo as b on a.InfoID=b.ID
--  [where a.ID > @UploadNo]": ErpID only in OfficeInfo, ReDate only in OfficeAttTime (unqualified),
-- OfficeMain holds one row. The last number is SysLog Type 55.
CREATE TABLE OfficeMain (
    AreaNO nvarchar(50) NULL
)
GO

CREATE TABLE OfficeInfo (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ErpID nvarchar(50) NULL,
    CnName nvarchar(50) NULL
)
GO

CREATE TABLE OfficeAttTime (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    InfoID int NULL,
    Name nvarchar(50) NULL,
    ReDate datetime NOT NULL DEFAULT getdate()
)
GO

-- Attendance schedules and overtime downloaded by frmInit (tables 7 and 8 of the non-admin download),
-- written by PosClient.Attendtime / PosClient.Overtime and read back by AttendClass.SelectAttInfo
-- (WorkAttendInfo_select). Also the VIP detail procedure read by frmVipNumber (AttendClass.GetVIPDetailInfo).
-- WorkAttendOverTime is above (UserName, OverDate, OverOnTime, OverOffTime, Reason).

-- ===== A. Schedules (new) =====
-- One row per employee and day. UserName = Employee.UserName / WorkAttendInfo.UserName (head office emp_no).
-- ToWorkTime / OffWorkTime are 'HH:mm' strings, as SelectAttInfo parses them onto today's date.
CREATE TABLE WorkAttendTime (
    UserName nvarchar(50) NOT NULL,
    StandordDate datetime NOT NULL,
    Shift nvarchar(50) NULL,
    ToWorkTime nvarchar(20) NULL,
    OffWorkTime nvarchar(20) NULL,
    PRIMARY KEY (UserName, StandordDate)
)
GO

-- Attendtime.Add_AttendTimeData: a new download of the same employee and day replaces the old one.
CREATE PROCEDURE Pro_WorkAttendTime_Insert
    @UserName nvarchar(50),
    @StandordDate datetime,
    @Shift nvarchar(50) = NULL,
    @ToWorkTime nvarchar(20) = NULL,
    @OffWorkTime nvarchar(20) = NULL
AS
    DELETE FROM WorkAttendTime WHERE UserName = @UserName AND StandordDate = @StandordDate
    INSERT INTO WorkAttendTime (UserName, StandordDate, Shift, ToWorkTime, OffWorkTime)
    VALUES (@UserName, @StandordDate, isnull(@Shift, ''), isnull(@ToWorkTime, ''), isnull(@OffWorkTime, ''))
    RETURN 0
GO

-- ===== B. Overtime (table above) =====
-- AttendClass.InsertWorkAttendOverTime (called by Overtime.Add_OverTimeData): same employee and day replaces.
CREATE PROCEDURE Pro_WorkAttendOverTime_Insert
    @UserName nvarchar(50),
    @OverDate datetime,
    @OverOnTime nvarchar(20) = NULL,
    @OverOffTime nvarchar(20) = NULL,
    @Reason nvarchar(200) = NULL
AS
    DELETE FROM WorkAttendOverTime WHERE UserName = @UserName AND OverDate = @OverDate
    INSERT INTO WorkAttendOverTime (UserName, OverDate, OverOnTime, OverOffTime, Reason)
    VALUES (@UserName, @OverDate, isnull(@OverOnTime, ''), isnull(@OverOffTime, ''), isnull(@Reason, ''))
    RETURN 0
GO

-- ===== C. Report reader (AttendClass.SelectAttInfo, FrmFingerAttend) =====
-- Needs WorkAttendInfo (ID, UserName, CnName, ShopName) and WorkAttendDetail (WAI_ID, Class, punch time).
-- Assumption: the punch time column of WorkAttendDetail is RDate datetime DEFAULT getdate()
-- (FrmFinger's insert sends no time); rename below if the attendance schema uses another name.
-- One row per schedule; the actual times are the first "…班开始" / last "…班结束" punch of that day,
-- the overtime bounds are the plan in WorkAttendOverTime and the actual 加班开始 / 加班结束 punches.
-- Dates come as 'yyyy-MM-dd' strings or NULL (the first load sends no parameters).
CREATE PROCEDURE WorkAttendInfo_select
    @ShopName nvarchar(100) = NULL,
    @Name nvarchar(50) = NULL,
    @beginDate nvarchar(20) = NULL,
    @endDate nvarchar(20) = NULL
AS
    SELECT i.CnName, i.ShopName, t.StandordDate, t.Shift,
        isnull(t.ToWorkTime, '') AS ToWorkTime, isnull(t.OffWorkTime, '') AS OffWorkTime,
        (SELECT min(d.RDate) FROM WorkAttendDetail d WHERE d.WAI_ID = i.ID
            AND d.RDate >= t.StandordDate AND d.RDate < DATEADD(day, 1, t.StandordDate)
            AND d.Class IN (N'早班开始', N'中班开始', N'晚班开始', N'全班开始', N'串班开始')) AS AttendTime,
        (SELECT max(d.RDate) FROM WorkAttendDetail d WHERE d.WAI_ID = i.ID
            AND d.RDate >= t.StandordDate AND d.RDate < DATEADD(day, 1, t.StandordDate)
            AND d.Class IN (N'早班结束', N'中班结束', N'晚班结束', N'全班结束', N'串班结束')) AS SignOffTime,
        isnull(o.OverOnTime, '') AS OverOnTime, isnull(o.OverOffTime, '') AS OverOffTime,
        (SELECT min(d.RDate) FROM WorkAttendDetail d WHERE d.WAI_ID = i.ID
            AND d.RDate >= t.StandordDate AND d.RDate < DATEADD(day, 1, t.StandordDate)
            AND d.Class = N'加班开始') AS JaBanQD,
        (SELECT max(d.RDate) FROM WorkAttendDetail d WHERE d.WAI_ID = i.ID
            AND d.RDate >= t.StandordDate AND d.RDate < DATEADD(day, 1, t.StandordDate)
            AND d.Class = N'加班结束') AS JaBanQT,
        isnull(o.Reason, '') AS ReaSon
    FROM WorkAttendTime t
    INNER JOIN WorkAttendInfo i ON i.UserName = t.UserName
    LEFT JOIN WorkAttendOverTime o ON o.UserName = t.UserName AND o.OverDate = t.StandordDate
    WHERE (isnull(@ShopName, '') = '' OR i.ShopName = @ShopName)
      AND (isnull(@Name, '') = '' OR i.CnName LIKE '%' + @Name + '%')
      AND (isnull(@beginDate, '') = '' OR t.StandordDate >= CAST(@beginDate AS datetime))
      AND (isnull(@endDate, '') = '' OR t.StandordDate < DATEADD(day, 1, CAST(@endDate AS datetime)))
    ORDER BY i.ShopName, i.CnName, t.StandordDate
GO

-- ===== D. VIP detail (AttendClass.GetVIPDetailInfo, frmVipNumber) =====
-- CnName / Phone / Marriage may be stored encrypted (vipInfo.Delete1); the form decrypts them.
CREATE PROCEDURE UP_vipInfo_GetVipData_SelectByVipNo
    @VipNo nvarchar(50) = NULL
AS
    SELECT v.CardNo, v.CnName, v.Phone, v.IDCard, v.Birthday, v.Sex, v.Marriage, v.Address, v.Email,
        v.PostCode, v.vip_cardtype, v.Cust_type, v.PrePoints, v.CurrPoints, v.CurrMonth, v.Status,
        v.shp_no, (SELECT top 1 s.Name FROM Shop s WHERE s.[NO] = v.shp_no) AS ShopName
    FROM vipInfo v
    WHERE v.CardNo = isnull(@VipNo, '')
GO

-- ===== E. Stock count 盘点 (AttendClass.InsertInventData / InsertInventCWData / SelectInventMain / GetDataByID /
-- GetDetailDataByID / UpdateByID / GetUPNO / GetInvenMainData / GetDetailData) =====
-- InventoryMain: one count sheet. MainID is the sheet number: @strDate (6 characters) and a 4-digit sequence
-- within it; it is also the upload number (GetUPNO: MainID > last number, SysLog Type 88).
CREATE TABLE InventoryMain (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    MainID nvarchar(50) NULL,
    Single nvarchar(50) NULL,
    ShopName nvarchar(100) NULL,
    InDate datetime NULL,
    Remark nvarchar(500) NULL,
    TotalQty int NULL DEFAULT 0,
    TotalAmount decimal(18,2) NULL DEFAULT 0,
    CreateDate datetime NULL DEFAULT getdate()
)
GO

-- Inventory: the lines of a sheet (InMainID = InventoryMain.ID).
CREATE TABLE Inventory (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    InMainID int NOT NULL,
    ItemNum nvarchar(50) NULL,
    Color nvarchar(50) NULL,
    Size nvarchar(50) NULL,
    Qty int NULL DEFAULT 0,
    RetailPrice decimal(18,2) NULL DEFAULT 0,
    RetailAmount decimal(18,2) NULL DEFAULT 0,
    str_no nvarchar(50) NULL
)
GO

-- 账物盘点: CWJL holds the sheet numbers used (upstrCW, an integer; the next is the latest plus one),
-- CWInfo their lines.
CREATE TABLE CWJL (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    upstrCW nvarchar(50) NULL,
    uptime datetime NULL DEFAULT getdate()
)
GO

CREATE TABLE CWInfo (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    InMainID int NOT NULL,
    ItemNum nvarchar(50) NULL,
    Color nvarchar(50) NULL,
    Size nvarchar(50) NULL,
    Qty int NULL DEFAULT 0,
    str_no nvarchar(50) NULL
)
GO

-- Returns the new sheet's ID (AttendClass.InsertData reads it as a scalar).
CREATE PROCEDURE Pro_InventoryMain_InsertData
    @Single nvarchar(50) = NULL,
    @strDate nvarchar(20) = NULL,
    @DateTime datetime = NULL,
    @Remark nvarchar(500) = NULL
AS
    DECLARE @n int
    SET @n = (SELECT count(*) FROM InventoryMain WHERE MainID LIKE isnull(@strDate, '') + '%') + 1
    INSERT INTO InventoryMain (MainID, Single, ShopName, InDate, Remark)
    VALUES (isnull(@strDate, '') + right('0000' + cast(@n AS nvarchar(10)), 4), @Single,
        (SELECT top 1 Name FROM Shop WHERE Name <> ''), isnull(@DateTime, getdate()), @Remark)
    SELECT SCOPE_IDENTITY()
GO

CREATE PROCEDURE Pro_InventoryInfo_InsertData
    @ItemNum nvarchar(50),
    @Color nvarchar(50) = NULL,
    @Size nvarchar(50) = NULL,
    @Qty int = 0,
    @RetailPrice decimal(18,2) = 0,
    @RetailAmount decimal(18,2) = 0,
    @InMainID int,
    @str_no nvarchar(50) = NULL
AS
    INSERT INTO Inventory (InMainID, ItemNum, Color, Size, Qty, RetailPrice, RetailAmount, str_no)
    VALUES (@InMainID, @ItemNum, @Color, @Size, @Qty, @RetailPrice, @RetailAmount, @str_no)
GO

CREATE PROCEDURE Pro_InventoryMain_UpdateData
    @ID int,
    @TotalQty int = 0,
    @TotatAmount decimal(18,2) = 0
AS
    UPDATE InventoryMain SET TotalQty = @TotalQty, TotalAmount = @TotatAmount WHERE ID = @ID
GO

CREATE PROCEDURE Pro_CWInfo_InsertData
    @ItemNum nvarchar(50),
    @Color nvarchar(50) = NULL,
    @Size nvarchar(50) = NULL,
    @Qty int = 0,
    @InMainID int,
    @str_no nvarchar(50) = NULL
AS
    INSERT INTO CWInfo (InMainID, ItemNum, Color, Size, Qty, str_no)
    VALUES (@InMainID, @ItemNum, @Color, @Size, @Qty, @str_no)
    IF NOT EXISTS (SELECT 1 FROM CWJL WHERE upstrCW = cast(@InMainID AS nvarchar(50)))
        INSERT INTO CWJL (upstrCW, uptime) VALUES (cast(@InMainID AS nvarchar(50)), getdate())
GO

-- Paged list of sheets; @Num / @ShopName / @Singer / dates ('yyyy-MM-dd') NULL or '' = any.
CREATE PROCEDURE Pro_InventoryMain_SelectData
    @Num nvarchar(50) = NULL,
    @ShopName nvarchar(100) = NULL,
    @Singer nvarchar(50) = NULL,
    @StartDate nvarchar(20) = NULL,
    @EndDate nvarchar(20) = NULL,
    @PageSize int = 20,
    @PageIndex int = 1,
    @iRowCount int = 0 OUTPUT
AS
    SELECT @iRowCount = count(*) FROM InventoryMain m
    WHERE (isnull(@Num, '') = '' OR m.MainID LIKE '%' + @Num + '%')
      AND (isnull(@ShopName, '') = '' OR m.ShopName LIKE '%' + @ShopName + '%')
      AND (isnull(@Singer, '') = '' OR m.Single LIKE '%' + @Singer + '%')
      AND (isnull(@StartDate, '') = '' OR m.InDate >= CAST(@StartDate AS datetime))
      AND (isnull(@EndDate, '') = '' OR m.InDate < DATEADD(day, 1, CAST(@EndDate AS datetime)))
    SELECT ID, MainID, Single, ShopName, InDate, Remark, TotalQty, TotalAmount FROM (
        SELECT ROW_NUMBER() OVER (ORDER BY m.ID DESC) AS RowNo, m.* FROM InventoryMain m
        WHERE (isnull(@Num, '') = '' OR m.MainID LIKE '%' + @Num + '%')
          AND (isnull(@ShopName, '') = '' OR m.ShopName LIKE '%' + @ShopName + '%')
          AND (isnull(@Singer, '') = '' OR m.Single LIKE '%' + @Singer + '%')
          AND (isnull(@StartDate, '') = '' OR m.InDate >= CAST(@StartDate AS datetime))
          AND (isnull(@EndDate, '') = '' OR m.InDate < DATEADD(day, 1, CAST(@EndDate AS datetime)))
    ) x
    WHERE RowNo > (@PageIndex - 1) * @PageSize AND RowNo <= @PageIndex * @PageSize
    ORDER BY RowNo
GO

CREATE PROCEDURE Pro_InventoryMain_UploadData
    @UploadNo nvarchar(50) = NULL
AS
    SELECT ID, MainID, Single, ShopName, InDate, Remark, TotalQty, TotalAmount FROM InventoryMain
    WHERE isnull(@UploadNo, '') = '' OR MainID > @UploadNo
    ORDER BY MainID
GO

CREATE PROCEDURE Pro_InventoryInfo_UnloadData
    @MainID int
AS
    SELECT i.ID, m.MainID, i.ItemNum, i.Color, i.Size, i.Qty, i.RetailPrice, i.RetailAmount, i.str_no
    FROM Inventory i INNER JOIN InventoryMain m ON m.ID = i.InMainID
    WHERE i.InMainID = @MainID
GO

-- ===== F. VIP list (AttendClass.GetVIPInfoData): card number, phone, third field (IDCard); NULL = any =====
CREATE PROCEDURE UP_vipInfo_GetVipData_Select
    @CardNo nvarchar(50) = NULL,
    @Phone nvarchar(100) = NULL,
    @IDCard nvarchar(20) = NULL,
    @PageSize int = 20,
    @PageIndex int = 1,
    @iRowCount int = 0 OUTPUT
AS
    SELECT @iRowCount = count(*) FROM vipInfo v
    WHERE (isnull(@CardNo, '') = '' OR v.CardNo LIKE '%' + @CardNo + '%')
      AND (isnull(@Phone, '') = '' OR v.Phone LIKE '%' + @Phone + '%')
      AND (isnull(@IDCard, '') = '' OR v.IDCard LIKE '%' + @IDCard + '%')
    SELECT CardNo, CnName, Phone, IDCard, Birthday, Sex, vip_cardtype, CurrPoints, Status, shp_no FROM (
        SELECT ROW_NUMBER() OVER (ORDER BY v.CardNo) AS RowNo, v.* FROM vipInfo v
        WHERE (isnull(@CardNo, '') = '' OR v.CardNo LIKE '%' + @CardNo + '%')
          AND (isnull(@Phone, '') = '' OR v.Phone LIKE '%' + @Phone + '%')
          AND (isnull(@IDCard, '') = '' OR v.IDCard LIKE '%' + @IDCard + '%')
    ) x
    WHERE RowNo > (@PageIndex - 1) * @PageSize AND RowNo <= @PageIndex * @PageSize
    ORDER BY RowNo
GO

-- ===== G. Sales lines, discount slips 打折销售单, goods receipts (AttendClass.SelectSalesInfo, InsertSaleSingle,
-- InsertDetailInfo, SelectSales_Single_Info, SelectEntryInfo); filters NULL = any, times 'yyyy-MM-dd[ HH:mm:ss]' =====
CREATE PROCEDURE Pro_Sales_SelectDataInfo
    @Number nvarchar(50) = NULL,
    @ItemNo nvarchar(50) = NULL,
    @Color nvarchar(50) = NULL,
    @Size nvarchar(50) = NULL,
    @StartTime nvarchar(30) = NULL,
    @EndTime nvarchar(30) = NULL,
    @PageSize int = 20,
    @PageIndex int = 1,
    @iRowCount int = 0 OUTPUT
AS
    SELECT @iRowCount = count(*) FROM Sales s INNER JOIN SaleDetail d ON d.SaleNo = s.[No]
    WHERE (isnull(@Number, '') = '' OR s.[No] LIKE '%' + @Number + '%')
      AND (isnull(@ItemNo, '') = '' OR d.CargoNo LIKE '%' + @ItemNo + '%')
      AND (isnull(@Color, '') = '' OR d.Color = @Color) AND (isnull(@Size, '') = '' OR d.Size = @Size)
      AND (isnull(@StartTime, '') = '' OR s.SaleDate >= CAST(@StartTime AS datetime))
      AND (isnull(@EndTime, '') = '' OR s.SaleDate <= CAST(@EndTime AS datetime))
    SELECT [No], SaleDate, Saller, VipNo, CargoNo, Color, Size, Quantity, Price, Agio, Total, ReceTotal FROM (
        SELECT ROW_NUMBER() OVER (ORDER BY s.SaleDate DESC, d.ID) AS RowNo, s.[No], s.SaleDate, s.Saller, s.VipNo,
            d.CargoNo, d.Color, d.Size, d.Quantity, d.Price, d.Agio, d.Total, d.ReceTotal
        FROM Sales s INNER JOIN SaleDetail d ON d.SaleNo = s.[No]
        WHERE (isnull(@Number, '') = '' OR s.[No] LIKE '%' + @Number + '%')
          AND (isnull(@ItemNo, '') = '' OR d.CargoNo LIKE '%' + @ItemNo + '%')
          AND (isnull(@Color, '') = '' OR d.Color = @Color) AND (isnull(@Size, '') = '' OR d.Size = @Size)
          AND (isnull(@StartTime, '') = '' OR s.SaleDate >= CAST(@StartTime AS datetime))
          AND (isnull(@EndTime, '') = '' OR s.SaleDate <= CAST(@EndTime AS datetime))
    ) x
    WHERE RowNo > (@PageIndex - 1) * @PageSize AND RowNo <= @PageIndex * @PageSize
    ORDER BY RowNo
GO

CREATE PROCEDURE Pro_Sales_Single_Insert
    @NO nvarchar(50),
    @Toltal decimal(18,2) = 0,
    @Sumprice money = 0,
    @Saller nvarchar(50) = NULL,
    @Remark nvarchar(500) = NULL,
    @Rcvmoney money = 0,
    @Totalmoney money = 0
AS
    INSERT INTO Sales_Single ([NO], SaleDate, Total, SumPrice, Saller, Remark, RcvMoney, TotalMoney)
    VALUES (@NO, getdate(), @Toltal, @Sumprice, @Saller, @Remark, @Rcvmoney, @Totalmoney)
GO

CREATE PROCEDURE Pro_Sales_Single_Detail_Insert
    @SalesNo nvarchar(50),
    @CargoNo nvarchar(50) = NULL,
    @Color nvarchar(50) = NULL,
    @Size nvarchar(50) = NULL,
    @Quantity int = 0,
    @Price money = 0,
    @Agio decimal(18,4) = 1,
    @Total money = 0,
    @ReceTotal money = 0,
    @Flag char(1) = '0'
AS
    INSERT INTO Sales_Single_Detail (SalesNo, CargoNo, Color, Size, Quantity, Price, Agio, Total, ReceTotal, Flag)
    VALUES (@SalesNo, @CargoNo, @Color, @Size, @Quantity, @Price, @Agio, @Total, @ReceTotal, @Flag)
GO

CREATE PROCEDURE Pro_Sales_Single_SelectData
    @Number nvarchar(50) = NULL,
    @ItemNo nvarchar(50) = NULL,
    @Color nvarchar(50) = NULL,
    @Size nvarchar(50) = NULL,
    @StartTime nvarchar(30) = NULL,
    @EndTime nvarchar(30) = NULL,
    @PageSize int = 20,
    @PageIndex int = 1,
    @iRowCount int = 0 OUTPUT
AS
    SELECT @iRowCount = count(*) FROM Sales_Single s INNER JOIN Sales_Single_Detail d ON d.SalesNo = s.[NO]
    WHERE (isnull(@Number, '') = '' OR s.[NO] LIKE '%' + @Number + '%')
      AND (isnull(@ItemNo, '') = '' OR d.CargoNo LIKE '%' + @ItemNo + '%')
      AND (isnull(@Color, '') = '' OR d.Color = @Color) AND (isnull(@Size, '') = '' OR d.Size = @Size)
      AND (isnull(@StartTime, '') = '' OR s.SaleDate >= CAST(@StartTime AS datetime))
      AND (isnull(@EndTime, '') = '' OR s.SaleDate <= CAST(@EndTime AS datetime))
    SELECT [NO], SaleDate, Saller, Remark, Flag, CargoNo, Color, Size, Quantity, Price, Agio, Total, ReceTotal FROM (
        SELECT ROW_NUMBER() OVER (ORDER BY s.SaleDate DESC, d.ID) AS RowNo, s.[NO], s.SaleDate, s.Saller, s.Remark, s.Flag,
            d.CargoNo, d.Color, d.Size, d.Quantity, d.Price, d.Agio, d.Total, d.ReceTotal
        FROM Sales_Single s INNER JOIN Sales_Single_Detail d ON d.SalesNo = s.[NO]
        WHERE (isnull(@Number, '') = '' OR s.[NO] LIKE '%' + @Number + '%')
          AND (isnull(@ItemNo, '') = '' OR d.CargoNo LIKE '%' + @ItemNo + '%')
          AND (isnull(@Color, '') = '' OR d.Color = @Color) AND (isnull(@Size, '') = '' OR d.Size = @Size)
          AND (isnull(@StartTime, '') = '' OR s.SaleDate >= CAST(@StartTime AS datetime))
          AND (isnull(@EndTime, '') = '' OR s.SaleDate <= CAST(@EndTime AS datetime))
    ) x
    WHERE RowNo > (@PageIndex - 1) * @PageSize AND RowNo <= @PageIndex * @PageSize
    ORDER BY RowNo
GO

CREATE PROCEDURE Pro_Order_EntryInfo_select
    @NO nvarchar(50) = NULL,
    @CargoNo nvarchar(50) = NULL,
    @Color nvarchar(50) = NULL,
    @Size nvarchar(50) = NULL,
    @StartTime nvarchar(30) = NULL,
    @EndTime nvarchar(30) = NULL,
    @PageSize int = 20,
    @PageIndex int = 1,
    @iRowCount int = 0 OUTPUT
AS
    SELECT @iRowCount = count(*) FROM [Order] o INNER JOIN OrderDetail d ON d.Ch_Id = o.Ch_Id
    WHERE (isnull(@NO, '') = '' OR o.Ch_Id LIKE '%' + @NO + '%')
      AND (isnull(@CargoNo, '') = '' OR d.CargoNo LIKE '%' + @CargoNo + '%')
      AND (isnull(@Color, '') = '' OR d.Color = @Color) AND (isnull(@Size, '') = '' OR d.Size = @Size)
      AND (isnull(@StartTime, '') = '' OR o.OrderDate >= CAST(@StartTime AS datetime))
      AND (isnull(@EndTime, '') = '' OR o.OrderDate <= CAST(@EndTime AS datetime))
    SELECT Ch_Id, OrderDate, Type, UserName, CargoNo, Color, Size, Quantity, Price, TotalMoney FROM (
        SELECT ROW_NUMBER() OVER (ORDER BY o.OrderDate DESC, d.Id) AS RowNo, o.Ch_Id, o.OrderDate, o.Type, o.UserName,
            d.CargoNo, d.Color, d.Size, d.Quantity, d.Price, d.TotalMoney
        FROM [Order] o INNER JOIN OrderDetail d ON d.Ch_Id = o.Ch_Id
        WHERE (isnull(@NO, '') = '' OR o.Ch_Id LIKE '%' + @NO + '%')
          AND (isnull(@CargoNo, '') = '' OR d.CargoNo LIKE '%' + @CargoNo + '%')
          AND (isnull(@Color, '') = '' OR d.Color = @Color) AND (isnull(@Size, '') = '' OR d.Size = @Size)
          AND (isnull(@StartTime, '') = '' OR o.OrderDate >= CAST(@StartTime AS datetime))
          AND (isnull(@EndTime, '') = '' OR o.OrderDate <= CAST(@EndTime AS datetime))
    ) x
    WHERE RowNo > (@PageIndex - 1) * @PageSize AND RowNo <= @PageIndex * @PageSize
    ORDER BY RowNo
GO

-- ===== H. Shop discount periods (AttendClass.AddDiscount) and lottery pins (AttendClass.GetDataPin) =====
CREATE TABLE Agio (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    StartDate datetime NULL,
    EndDate datetime NULL,
    Discount decimal(18,4) NULL
)
GO

CREATE PROCEDURE Pro_AgioAddDataInfo
    @StartDate datetime,
    @EndDate datetime,
    @Discount decimal(18,4) = 1
AS
    INSERT INTO Agio (StartDate, EndDate, Discount) VALUES (@StartDate, @EndDate, @Discount)
GO

CREATE TABLE Lottery (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    PinNo nvarchar(100) NULL,
    SalesNo nvarchar(50) NULL,
    Amount money NULL DEFAULT 0,
    RDate datetime NULL DEFAULT getdate()
)
GO
