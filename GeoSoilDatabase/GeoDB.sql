-- The soil catalogue of GeoSoilDatabase: LocationGeoDB builds GeoDB.db from this script.
-- Each table holds one entity set of GeoDBEntities; each column is named as the entity's property.
-- Units: densities as unit weights in N/m3, moduli, cohesion and pile capacities in Pa, moisture in %,
-- angles of user and special soils in radians, depths in m. The norm soils follow the Polish catalogue
-- (PN-81/B-03020, method B: parameters from the state index ID or IL; pile capacities after PN-83/B-02482).
BEGIN TRANSACTION;
CREATE TABLE [Grunty] ([GruntID] INTEGER PRIMARY KEY, [G_Name] TEXT, [G_Symbol] TEXT, [G_Group] TEXT, [G_Type] TEXT, [G_Consolid] TEXT, [G_MoistureType] TEXT, [G_CompSoil] TEXT, [G_CalcMet] TEXT, [G_Ni] REAL, [G_E] REAL, [G_M] REAL, [G_GammaMin] REAL, [G_Mo] REAL, [G_Color] INTEGER, [G_Gamma] REAL, [G_GammaMax] REAL, [G_CapacityT] REAL, [G_CapacityQ] REAL, [G_FiU] REAL, [G_FrictionAngle2] REAL, [G_Eo] REAL, [G_Zc] REAL, [G_F] REAL, [G_C] REAL, [G_Cu] REAL, [G_Mi] REAL, [G_NaturalMoisture] REAL, [G_Cni] REAL, [G_qMax] REAL, [G_IsCohesive] INTEGER, [G_IDIL] REAL, [G_GammaS] REAL, [G_IsVisible] INTEGER);
CREATE TABLE [GlobalSoilID] ([GlobalID] INTEGER PRIMARY KEY, [CohesiveSoilID] INTEGER, [NonCohesiveSoilID] INTEGER, [SpecialSoilID] INTEGER);
CREATE TABLE [CohesiveSoil] ([SoilID] INTEGER PRIMARY KEY, [SoilSymbol] TEXT, [Type] TEXT, [SoilSolidDensity] REAL, [PileEndCapacity_L_0] REAL, [PileEndCapacity000] REAL, [PileEndCapacity050] REAL, [PileEndCapacity075] REAL, [PileSurfCapacity_L_0] REAL, [PileSurfCapacity000] REAL, [PileSurfCapacity050] REAL, [PileSurfCapacity075] REAL, [FrictionCoefA] REAL, [FrictionCoefB] REAL);
CREATE TABLE [UserCohesiveSoil] ([CohSoilID] INTEGER PRIMARY KEY, [Name] TEXT, [IL] REAL, [TypeID] INTEGER, [ConsolidationType] TEXT, [Active] INTEGER, [CriticalDepth] REAL, [ColourR] INTEGER, [ColourG] INTEGER, [ColourB] INTEGER);
CREATE TABLE [CharactCohesive] ([SoilID] INTEGER, [StateID] INTEGER, [WetDensity] REAL, [Moisture] REAL, PRIMARY KEY (SoilID, StateID));
CREATE TABLE [CohesiveProperty] ([TypeID] INTEGER PRIMARY KEY, [ConsolidationType] TEXT, [ConsolidationIndex] REAL, [Poisson] REAL, [ShearAngleCurveCoefA] REAL, [ShearAngleCurveCoefB] REAL);
CREATE TABLE [NonCohesiveSoil] ([SoilID] INTEGER PRIMARY KEY, [SoilSymbol] TEXT, [Group] TEXT, [Type] TEXT, [PileEndCapacity100] REAL, [PileEndCapacity067] REAL, [PileEndCapacity033] REAL, [PileEndCapacity020] REAL, [PileSurfCapacity100] REAL, [PileSurfCapacity067] REAL, [PileSurfCapacity033] REAL, [PileSurfCapacity020] REAL);
CREATE TABLE [UserNonCohesiveSoil] ([NonCohSoilID] INTEGER PRIMARY KEY, [Name] TEXT, [ID] REAL, [MoistureID] INTEGER, [Active] INTEGER, [CriticalDepth] REAL, [ColourR] INTEGER, [ColourG] INTEGER, [ColourB] INTEGER);
CREATE TABLE [CharactNonCohesive] ([Group] TEXT, [StateID] INTEGER, [MoistureID] INTEGER, [WetDensity] REAL, [Moisture] REAL, PRIMARY KEY ([Group], StateID, MoistureID));
CREATE TABLE [NonCohesiveProperty] ([Group] TEXT PRIMARY KEY, [ConsolidationIndex] REAL, [Poisson] REAL, [SoilSolidDensity] REAL, [ShearAngleCurveCoefA] REAL, [ShearAngleCurveCoefB] REAL);
CREATE TABLE [MoistureType] ([MoistureID] INTEGER PRIMARY KEY, [MoistureType1] TEXT);
CREATE TABLE [SoilState] ([StateID] INTEGER PRIMARY KEY, [SoilState1] TEXT, [IDMin] REAL, [IDMax] REAL, [ILMin] REAL, [ILMax] REAL);
CREATE TABLE [SpecialSoil] ([SoilID] INTEGER PRIMARY KEY, [Name] TEXT, [Type] TEXT, [SoilSymbol] TEXT, [SoilState] TEXT, [ConsolidationType] TEXT, [GeoMethodType] TEXT, [CohesiveSoil] INTEGER, [Active] INTEGER, [SoilSolidDensity] REAL, [WetDensity] REAL, [Moisture] REAL, [Poisson] REAL, [ConsolidometerModulus] REAL, [InitialConsolidometerModulus] REAL, [ConsolidationIndex] REAL, [Young] REAL, [InitialYoung] REAL, [ShearAngle] REAL, [Cohesion] REAL, [IL_S_ID] REAL, [PileEndCapacity] REAL, [PileSurfCapacity] REAL, [CriticalDepth] REAL, [ColourR] INTEGER, [ColourG] INTEGER, [ColourB] INTEGER);
CREATE TABLE [UserSoil] ([UserSoilID] INTEGER PRIMARY KEY, [Name] TEXT, [Type] TEXT, [SoilSymbol] TEXT, [SoilState] TEXT, [ConsolidationType] TEXT, [GeoMethodType] TEXT, [CohesiveSoil] INTEGER, [Active] INTEGER, [SoilSolidDensity] REAL, [WetDensity] REAL, [Moisture] REAL, [Poisson] REAL, [ConsolidometerModulus] REAL, [InitialConsolidometerModulus] REAL, [ConsolidationIndex] REAL, [Young] REAL, [InitialYoung] REAL, [ShearAngle] REAL, [Cohesion] REAL, [IL_S_ID] REAL, [PileEndCapacity] REAL, [PileSurfCapacity] REAL, [CriticalDepth] REAL, [ColourR] INTEGER, [ColourG] INTEGER, [ColourB] INTEGER);
CREATE TABLE [UserSoil033] ([UserSoilID] INTEGER PRIMARY KEY, [Name] TEXT, [Type] TEXT, [SoilSymbol] TEXT, [SoilState] TEXT, [ConsolidationType] TEXT, [GeoMethodType] TEXT, [CohesiveSoil] INTEGER, [Active] INTEGER, [SoilSolidDensity] REAL, [WetDensity] REAL, [Moisture] REAL, [Poisson] REAL, [ConsolidometerModulus] REAL, [InitialConsolidometerModulus] REAL, [ConsolidationIndex] REAL, [Young] REAL, [InitialYoung] REAL, [ShearAngle] REAL, [Cohesion] REAL, [IL_S_ID] REAL, [PileEndCapacity] REAL, [PileSurfCapacity] REAL, [CriticalDepth] REAL, [ColourR] INTEGER, [ColourG] INTEGER, [ColourB] INTEGER);
CREATE TABLE [UserSoil044] ([UserSoilID] INTEGER PRIMARY KEY, [Name] TEXT, [Type] TEXT, [SoilSymbol] TEXT, [SoilState] TEXT, [ConsolidationType] TEXT, [GeoMethodType] TEXT, [CohesiveSoil] INTEGER, [Active] INTEGER, [SoilSolidDensity] REAL, [WetDensity] REAL, [Moisture] REAL, [Poisson] REAL, [ConsolidometerModulus] REAL, [InitialConsolidometerModulus] REAL, [ConsolidationIndex] REAL, [Young] REAL, [InitialYoung] REAL, [ShearAngle] REAL, [Cohesion] REAL, [IL_S_ID] REAL, [PileEndCapacity] REAL, [PileSurfCapacity] REAL, [CriticalDepth] REAL, [ColourR] INTEGER, [ColourG] INTEGER, [ColourB] INTEGER);
INSERT INTO [SoilState] ([StateID], [SoilState1], [IDMin], [IDMax], [ILMin], [ILMax]) VALUES
  (1, 'luźny', 0.0, 0.33, 0.0, 0.0),
  (2, 'średnio zagęszczony', 0.33, 0.67, 0.0, 0.0),
  (3, 'zagęszczony', 0.67, 0.8, 0.0, 0.0),
  (4, 'bardzo zagęszczony', 0.8, 1.0, 0.0, 0.0),
  (5, 'półzwarty', 0.0, 0.0, -1.0, 0.0),
  (6, 'twardoplastyczny', 0.0, 0.0, 0.0, 0.25),
  (7, 'plastyczny', 0.0, 0.0, 0.25, 0.5),
  (8, 'miękkoplastyczny', 0.0, 0.0, 0.5, 1.0);
INSERT INTO [MoistureType] ([MoistureID], [MoistureType1]) VALUES
  (1, 'mało wilgotny'),
  (2, 'wilgotny'),
  (3, 'mokry');
INSERT INTO [CohesiveProperty] ([TypeID], [ConsolidationType], [ConsolidationIndex], [Poisson], [ShearAngleCurveCoefA], [ShearAngleCurveCoefB]) VALUES
  (1, '正常固结土', 0.9, 0.25, -18.7, 26.0),
  (2, '上海地区', 0.75, 0.29, -18.7, 22.0),
  (3, '天津地区', 0.6, 0.32, -18.7, 18.0),
  (4, '宁波、深圳地区', 1.0, 0.37, -14.7, 14.0);
INSERT INTO [CohesiveSoil] ([SoilID], [SoilSymbol], [Type], [SoilSolidDensity], [PileEndCapacity_L_0], [PileEndCapacity000], [PileEndCapacity050], [PileEndCapacity075], [PileSurfCapacity_L_0], [PileSurfCapacity000], [PileSurfCapacity050], [PileSurfCapacity075], [FrictionCoefA], [FrictionCoefB]) VALUES
  (401, 'Pg', 'spoisty', 26500.0, 3000000.0, 2550000.0, 1000000.0, 600000.0, 60000.0, 50000.0, 25000.0, 14000.0, -0.2, 0.3),
  (402, 'Πp', 'spoisty', 26600.0, 3000000.0, 2550000.0, 1000000.0, 600000.0, 60000.0, 50000.0, 25000.0, 14000.0, -0.2, 0.3),
  (403, 'Π', 'spoisty', 26700.0, 3000000.0, 2550000.0, 1000000.0, 600000.0, 60000.0, 50000.0, 25000.0, 14000.0, -0.2, 0.3),
  (404, 'Gp', 'spoisty', 26700.0, 3000000.0, 2550000.0, 1000000.0, 600000.0, 60000.0, 50000.0, 25000.0, 14000.0, -0.2, 0.3),
  (405, 'G', 'spoisty', 26800.0, 3000000.0, 2550000.0, 1000000.0, 600000.0, 60000.0, 50000.0, 25000.0, 14000.0, -0.2, 0.3),
  (406, 'Gπ', 'spoisty', 26900.0, 3000000.0, 2550000.0, 1000000.0, 600000.0, 60000.0, 50000.0, 25000.0, 14000.0, -0.2, 0.3),
  (407, 'Gpz', 'spoisty', 26900.0, 3500000.0, 2900000.0, 1200000.0, 700000.0, 70000.0, 60000.0, 31000.0, 18000.0, -0.2, 0.3),
  (408, 'Gz', 'spoisty', 27000.0, 3500000.0, 2900000.0, 1200000.0, 700000.0, 70000.0, 60000.0, 31000.0, 18000.0, -0.2, 0.3),
  (409, 'Gπz', 'spoisty', 27100.0, 3500000.0, 2900000.0, 1200000.0, 700000.0, 70000.0, 60000.0, 31000.0, 18000.0, -0.2, 0.3),
  (410, 'Ip', 'spoisty', 27200.0, 3000000.0, 2500000.0, 900000.0, 500000.0, 60000.0, 45000.0, 20000.0, 10000.0, -0.2, 0.3),
  (411, 'I', 'spoisty', 27500.0, 3000000.0, 2500000.0, 900000.0, 500000.0, 60000.0, 45000.0, 20000.0, 10000.0, -0.2, 0.3),
  (412, 'Iπ', 'spoisty', 27300.0, 3000000.0, 2500000.0, 900000.0, 500000.0, 60000.0, 45000.0, 20000.0, 10000.0, -0.2, 0.3);
INSERT INTO [UserCohesiveSoil] ([CohSoilID], [Name], [IL], [TypeID], [ConsolidationType], [Active], [CriticalDepth], [ColourR], [ColourG], [ColourB]) VALUES
  (401, 'Piasek gliniasty', 0.2, 2, '上海地区', 1, 10.0, 205, 170, 110),
  (402, 'Pył piaszczysty', 0.3, 3, '天津地区', 1, 10.0, 215, 195, 140),
  (403, 'Pył', 0.3, 3, '天津地区', 1, 10.0, 200, 190, 160),
  (404, 'Glina piaszczysta', 0.2, 1, '正常固结土', 1, 10.0, 170, 120, 70),
  (405, 'Glina', 0.25, 1, '正常固结土', 1, 10.0, 150, 100, 60),
  (406, 'Glina pylasta', 0.3, 1, '正常固结土', 1, 10.0, 160, 115, 80),
  (407, 'Glina piaszczysta zwięzła', 0.1, 2, '上海地区', 1, 10.0, 130, 85, 50),
  (408, 'Glina zwięzła', 0.15, 2, '上海地区', 1, 10.0, 115, 75, 45),
  (409, 'Glina pylasta zwięzła', 0.2, 2, '上海地区', 1, 10.0, 125, 90, 60),
  (410, 'Ił piaszczysty', 0.1, 4, '宁波、深圳地区', 1, 10.0, 110, 110, 120),
  (411, 'Ił', 0.05, 4, '宁波、深圳地区', 1, 10.0, 90, 90, 105),
  (412, 'Ił pylasty', 0.1, 4, '宁波、深圳地区', 1, 10.0, 100, 100, 115);
INSERT INTO [CharactCohesive] ([SoilID], [StateID], [WetDensity], [Moisture]) VALUES
  (401, 5, 21500.0, 12.0),
  (401, 6, 21000.0, 14.0),
  (401, 7, 20500.0, 17.0),
  (401, 8, 20000.0, 20.0),
  (402, 5, 21500.0, 12.0),
  (402, 6, 21000.0, 14.0),
  (402, 7, 20500.0, 17.0),
  (402, 8, 20000.0, 20.0),
  (403, 5, 21500.0, 12.0),
  (403, 6, 21000.0, 14.0),
  (403, 7, 20500.0, 17.0),
  (403, 8, 20000.0, 20.0),
  (404, 5, 22000.0, 11.0),
  (404, 6, 21500.0, 14.0),
  (404, 7, 21000.0, 18.0),
  (404, 8, 20000.0, 22.0),
  (405, 5, 22000.0, 11.0),
  (405, 6, 21500.0, 14.0),
  (405, 7, 21000.0, 18.0),
  (405, 8, 20000.0, 22.0),
  (406, 5, 22000.0, 11.0),
  (406, 6, 21500.0, 14.0),
  (406, 7, 21000.0, 18.0),
  (406, 8, 20000.0, 22.0),
  (407, 5, 21500.0, 14.0),
  (407, 6, 21000.0, 18.0),
  (407, 7, 20500.0, 22.0),
  (407, 8, 19500.0, 26.0),
  (408, 5, 21500.0, 14.0),
  (408, 6, 21000.0, 18.0),
  (408, 7, 20500.0, 22.0),
  (408, 8, 19500.0, 26.0),
  (409, 5, 21500.0, 14.0),
  (409, 6, 21000.0, 18.0),
  (409, 7, 20500.0, 22.0),
  (409, 8, 19500.0, 26.0),
  (410, 5, 20500.0, 20.0),
  (410, 6, 20000.0, 25.0),
  (410, 7, 19500.0, 30.0),
  (410, 8, 18500.0, 35.0),
  (411, 5, 20500.0, 20.0),
  (411, 6, 20000.0, 25.0),
  (411, 7, 19500.0, 30.0),
  (411, 8, 18500.0, 35.0),
  (412, 5, 20500.0, 20.0),
  (412, 6, 20000.0, 25.0),
  (412, 7, 19500.0, 30.0),
  (412, 8, 18500.0, 35.0);
INSERT INTO [NonCohesiveProperty] ([Group], [ConsolidationIndex], [Poisson], [SoilSolidDensity], [ShearAngleCurveCoefA], [ShearAngleCurveCoefB]) VALUES
  ('EIDU', 0.9, 0.2, 26500.0, 10.0, 29.0),
  ('EIDLe', 0.8, 0.25, 26500.0, 8.0, 28.0),
  ('EIDLfIL', 0.8, 0.3, 26500.0, 8.0, 26.0);
INSERT INTO [NonCohesiveSoil] ([SoilID], [SoilSymbol], [Group], [Type], [PileEndCapacity100], [PileEndCapacity067], [PileEndCapacity033], [PileEndCapacity020], [PileSurfCapacity100], [PileSurfCapacity067], [PileSurfCapacity033], [PileSurfCapacity020]) VALUES
  (301, 'Ż', 'EIDU', 'niespoisty', 7650000.0, 5100000.0, 3000000.0, 2550000.0, 205000.0, 165000.0, 110000.0, 90000.0),
  (302, 'Po', 'EIDU', 'niespoisty', 7650000.0, 5100000.0, 3000000.0, 2550000.0, 205000.0, 165000.0, 110000.0, 90000.0),
  (303, 'Pr', 'EIDU', 'niespoisty', 5400000.0, 3600000.0, 2200000.0, 1950000.0, 137000.0, 110000.0, 74000.0, 62000.0),
  (304, 'Ps', 'EIDU', 'niespoisty', 5400000.0, 3600000.0, 2200000.0, 1950000.0, 137000.0, 110000.0, 74000.0, 62000.0),
  (305, 'Pd', 'EIDLe', 'niespoisty', 3250000.0, 2150000.0, 1450000.0, 1200000.0, 97000.0, 74000.0, 47000.0, 37000.0),
  (306, 'Pπ', 'EIDLfIL', 'niespoisty', 2450000.0, 1650000.0, 1000000.0, 850000.0, 77000.0, 62000.0, 31000.0, 25000.0);
INSERT INTO [UserNonCohesiveSoil] ([NonCohSoilID], [Name], [ID], [MoistureID], [Active], [CriticalDepth], [ColourR], [ColourG], [ColourB]) VALUES
  (301, 'Żwir', 0.5, 2, 1, 10.0, 190, 190, 190),
  (302, 'Pospółka', 0.5, 2, 1, 10.0, 210, 200, 170),
  (303, 'Piasek gruby', 0.5, 2, 1, 10.0, 235, 210, 130),
  (304, 'Piasek średni', 0.5, 2, 1, 10.0, 240, 220, 150),
  (305, 'Piasek drobny', 0.5, 2, 1, 10.0, 245, 230, 170),
  (306, 'Piasek pylasty', 0.5, 2, 1, 10.0, 230, 220, 185);
INSERT INTO [CharactNonCohesive] ([Group], [StateID], [MoistureID], [WetDensity], [Moisture]) VALUES
  ('EIDU', 1, 1, 17000.0, 5.0),
  ('EIDU', 2, 1, 18000.0, 4.0),
  ('EIDU', 3, 1, 18500.0, 4.0),
  ('EIDU', 4, 1, 19000.0, 3.0),
  ('EIDU', 1, 2, 18000.0, 14.0),
  ('EIDU', 2, 2, 18500.0, 12.0),
  ('EIDU', 3, 2, 19000.0, 11.0),
  ('EIDU', 4, 2, 19500.0, 10.0),
  ('EIDU', 1, 3, 19500.0, 22.0),
  ('EIDU', 2, 3, 20000.0, 19.0),
  ('EIDU', 3, 3, 20500.0, 17.0),
  ('EIDU', 4, 3, 21000.0, 16.0),
  ('EIDLe', 1, 1, 16500.0, 7.0),
  ('EIDLe', 2, 1, 17500.0, 6.0),
  ('EIDLe', 3, 1, 18000.0, 5.0),
  ('EIDLe', 4, 1, 18500.0, 5.0),
  ('EIDLe', 1, 2, 17500.0, 17.0),
  ('EIDLe', 2, 2, 18500.0, 15.0),
  ('EIDLe', 3, 2, 19000.0, 14.0),
  ('EIDLe', 4, 2, 19500.0, 13.0),
  ('EIDLe', 1, 3, 19000.0, 25.0),
  ('EIDLe', 2, 3, 19500.0, 22.0),
  ('EIDLe', 3, 3, 20000.0, 20.0),
  ('EIDLe', 4, 3, 20500.0, 19.0),
  ('EIDLfIL', 1, 1, 16500.0, 8.0),
  ('EIDLfIL', 2, 1, 17000.0, 7.0),
  ('EIDLfIL', 3, 1, 17500.0, 6.0),
  ('EIDLfIL', 4, 1, 18000.0, 5.0),
  ('EIDLfIL', 1, 2, 17500.0, 19.0),
  ('EIDLfIL', 2, 2, 18000.0, 17.0),
  ('EIDLfIL', 3, 2, 18500.0, 15.0),
  ('EIDLfIL', 4, 2, 19000.0, 14.0),
  ('EIDLfIL', 1, 3, 18500.0, 28.0),
  ('EIDLfIL', 2, 3, 19000.0, 24.0),
  ('EIDLfIL', 3, 3, 19500.0, 22.0),
  ('EIDLfIL', 4, 3, 20000.0, 21.0);
INSERT INTO [SpecialSoil] ([SoilID], [Name], [Type], [SoilSymbol], [SoilState], [ConsolidationType], [GeoMethodType], [CohesiveSoil], [Active], [SoilSolidDensity], [WetDensity], [Moisture], [Poisson], [ConsolidometerModulus], [InitialConsolidometerModulus], [ConsolidationIndex], [Young], [InitialYoung], [ShearAngle], [Cohesion], [IL_S_ID], [PileEndCapacity], [PileSurfCapacity], [CriticalDepth], [ColourR], [ColourG], [ColourB]) VALUES
  (501, 'Namuł', 'organiczny', 'Nm', '7', '', 'B', 1, 1, 25000.0, 17000.0, 60.0, 0.4, 1500000.0, 2000000.0, 1.0, 1000000.0, 1200000.0, 0.1396, 8000.0, 0.6, 0.0, 0.0, 10.0, 80, 80, 60),
  (502, 'Torf', 'organiczny', 'T', '8', '', 'B', 1, 1, 14000.0, 11000.0, 300.0, 0.4, 500000.0, 700000.0, 1.0, 350000.0, 400000.0, 0.0873, 5000.0, 0.8, 0.0, 0.0, 10.0, 60, 45, 30);
INSERT INTO [GlobalSoilID] ([GlobalID], [CohesiveSoilID], [NonCohesiveSoilID], [SpecialSoilID]) VALUES
  (1, 0, 301, 0),
  (2, 0, 302, 0),
  (3, 0, 303, 0),
  (4, 0, 304, 0),
  (5, 0, 305, 0),
  (6, 0, 306, 0),
  (7, 401, 0, 0),
  (8, 402, 0, 0),
  (9, 403, 0, 0),
  (10, 404, 0, 0),
  (11, 405, 0, 0),
  (12, 406, 0, 0),
  (13, 407, 0, 0),
  (14, 408, 0, 0),
  (15, 409, 0, 0),
  (16, 410, 0, 0),
  (17, 411, 0, 0),
  (18, 412, 0, 0),
  (19, 0, 0, 501),
  (20, 0, 0, 502);
COMMIT;
