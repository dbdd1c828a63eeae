using PrineRo.DB.Manager.Upgrader.Abstractions;
using OfficeOpenXml;

namespace PrineRo.DB.Manager.Upgrader.MainDbUpgrader.Workers
{
    class MainDBUpgraderWorkerV4 : IDbUpgrader
    {
        #region - IDBUpdater Impl -

        public string UpgradeQuery()
        {
            // GroupCombinations maps each old numeric GroupBy value to a comma-separated list of
            // group flags. For example, 11 is 1 + 2 + 8 and maps to '1,2,8'. Bit 4 is dropped, so
            // 5 maps to '1', the same as 1.
            return @"
CREATE TEMP TABLE GroupCombinations (Id int, StrValue text);
INSERT INTO GroupCombinations VALUES
(NULL, NULL),
(1, '1'),
(2, '2'),
(3, '1,2'),
(5, '1'),
(6, '2'),
(7, '1,2'),
(8, '8'),
(9, '1,8'),
(10, '2,8'),
(11, '1,2,8'),
(12, '8'),
(13, '1,8'),
(14, '2,8'),
(15, '1,2,8'),
(16, '16'),
(17, '1,16'),
(18, '2,16'),
(19, '1,2,16'),
(20, '16'),
(21, '1,16'),
(22, '2,16'),
(23, '1,2,16'),
(24, '8,16'),
(25, '1,8,16'),
(26, '2,8,16'),
(27, '1,2,8,16'),
(28, '8,16'),
(29, '1,8,16'),
(30, '2,8,16'),
(31, '1,2,8,16'),
(32, '32'),
(33, '1,32'),
(34, '2,32'),
(35, '1,2,32'),
(36, '32'),
(37, '1,32'),
(38, '2,32'),
(39, '1,2,32'),
(40, '8,32'),
(41, '1,8,32'),
(42, '2,8,32'),
(43, '1,2,8,32'),
(44, '8,32'),
(45, '1,8,32'),
(46, '2,8,32'),
(47, '1,2,8,32'),
(48, '16,32'),
(49, '1,16,32'),
(50, '2,16,32'),
(51, '1,2,16,32'),
(52, '16,32'),
(53, '1,16,32'),
(54, '2,16,32'),
(55, '1,2,16,32'),
(56, '8,16,32'),
(57, '1,8,16,32'),
(58, '2,8,16,32'),
(59, '1,2,8,16,32'),
(60, '8,16,32'),
(61, '1,8,16,32'),
(62, '2,8,16,32'),
(63, '1,2,8,16,32'),
(64, '64'),
(65, '1,64'),
(66, '2,64'),
(67, '1,2,64'),
(68, '64'),
(69, '1,64'),
(70, '2,64'),
(71, '1,2,64'),
(72, '8,64'),
(73, '1,8,64'),
(74, '2,8,64'),
(75, '1,2,8,64'),
(76, '8,64'),
(77, '1,8,64'),
(78, '2,8,64'),
(79, '1,2,8,64'),
(80, '16,64'),
(81, '1,16,64'),
(82, '2,16,64'),
(83, '1,2,16,64'),
(84, '16,64'),
(85, '1,16,64'),
(86, '2,16,64'),
(87, '1,2,16,64'),
(88, '8,16,64'),
(89, '1,8,16,64'),
(90, '2,8,16,64'),
(91, '1,2,8,16,64'),
(92, '8,16,64'),
(93, '1,8,16,64'),
(94, '2,8,16,64'),
(95, '1,2,8,16,64'),
(96, '32,64'),
(97, '1,32,64'),
(98, '2,32,64'),
(99, '1,2,32,64'),
(100, '32,64'),
(101, '1,32,64'),
(102, '2,32,64'),
(103, '1,2,32,64'),
(104, '8,32,64'),
(105, '1,8,32,64'),
(106, '2,8,32,64'),
(107, '1,2,8,32,64'),
(108, '8,32,64'),
(109, '1,8,32,64'),
(110, '2,8,32,64'),
(111, '1,2,8,32,64'),
(112, '16,32,64'),
(113, '1,16,32,64'),
(114, '2,16,32,64'),
(115, '1,2,16,32,64'),
(116, '16,32,64'),
(117, '1,16,32,64'),
(118, '2,16,32,64'),
(119, '1,2,16,32,64'),
(120, '8,16,32,64'),
(121, '1,8,16,32,64'),
(122, '2,8,16,32,64'),
(123, '1,2,8,16,32,64'),
(124, '8,16,32,64'),
(125, '1,8,16,32,64'),
(126, '2,8,16,32,64'),
(127, '1,2,8,16,32,64'),
(128, '128');


CREATE TABLE ReportInfo2 ( 
	Id                   uniqueidentifier NOT NULL  ,
	IsDeleted		     boolean  NOT NULL,
    GroupBy              text   ,
	Hash               integer   ,
    CONSTRAINT PK_ReportInfo2 PRIMARY KEY(Id )   ,
    FOREIGN KEY(Id ) REFERENCES ReportHierarchy(Id )
);

INSERT INTO ReportInfo2 
	SELECT * FROM ReportInfo;

UPDATE ReportInfo2
    SET GroupBy=(SELECT GroupCombinations.StrValue 
                    FROM GroupCombinations 
                    WHERE GroupCombinations.Id=GroupBy 
                    GROUP BY GroupCombinations.StrValue);

DROP TABLE ReportInfo;
ALTER TABLE ReportInfo2 RENAME TO ReportInfo;

DROP TABLE GroupCombinations;

CREATE TEMP TABLE TT_PatternMessageMap (OldMethod int, NewMethod int);
INSERT INTO TT_PatternMessageMap VALUES
(NULL, NULL),
(0,310),
(1,410),
(2,360),
(3,361),
(4,362),
(5,271),
(6,281),
(7,282),
(8,320),
(9,321),
(10,340),
(11,341),
(12,342),
(13,343),
(14,350),
(15,420),
(16,421),
(17,422),
(18,431),
(19,440),
(20,441),
(21,900),
(22,901),
(23,902),
(24,1090),
(25,1100),
(26,1101),
(27,2),
(28,0),
(29,1),
(30,3),
(31,430),
(32,400),
(33,903),
(34,370),
(35,330);

Update DesktopElementPatternMethodEntity
SET Method = (Select tt.NewMethod FROM TT_PatternMessageMap as tt 
WHERE tt.OldMethod = Method)
where ElementId in(
SELECT ElementId FROM [DesktopElementPatternMethodEntity]  GROUP BY ElementId HAVING MAX(Method)<36);

DROP TABLE TT_PatternMessageMap;
";
        }

        public void UpgradeExcel(ExcelPackage excel)
        {               

        }
        
        public int Version => 4;

        public bool IsExecuteVacuum => false;

        #endregion
    }
}
