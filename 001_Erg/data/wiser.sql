-- wiser.sql: schema of the program's database (wiser.db) with a small MADE-UP sample data set.
-- Not real response data: names, UN and guide numbers are public, all distances and texts are invented.
--
-- The build turns this file into the encrypted wiser.db with Debian's sqlcipher:
--   (echo "PRAGMA key='YOUR_DATABASE_PASSWORD';"; cat 001_Erg/data/wiser.sql) | sqlcipher wiser.db
--
-- Declared types matter: System.Data.SQLite boxes values by declared type (INT -> Int32,
-- INTEGER -> Int64, SMALLINT -> Int16, TINYINT -> Byte, BOOLEAN -> Boolean, TEXT -> String,
-- BLOB -> byte[]). Ids are "INT PRIMARY KEY" because the code casts them with (int).
-- The comment on a column names the code that reads it (002_LORVIRA/src/<file>:<line>).

-- ------------------------------------------------------------------ ERG materials
CREATE TABLE erg_material (                   -- ErgMaterialDao.BuildErgMaterial (SELECT *, by name)
    erg_material_id    INT NOT NULL PRIMARY KEY, -- (int) cast, ErgMaterialDao.cs:231
    name               TEXT NOT NULL,         -- (string) cast :232
    formula            TEXT,                  -- (string) cast after DBNull check :236
    un_number          TEXT NOT NULL,         -- (string) cast + int.Parse :239; GetString :730
    guide_number       INT NOT NULL,          -- (int) cast :240; GetInt32 ErgGuideDataAccess.cs:157
    is_water_reactive  TINYINT NOT NULL DEFAULT 0, -- (byte) cast :241
    is_tih             TINYINT NOT NULL DEFAULT 0, -- (byte) cast :242
    is_chem_weapon     TINYINT NOT NULL DEFAULT 0, -- (byte) cast :243
    may_polymerize     TINYINT NOT NULL DEFAULT 0, -- (byte) cast :244; GetInt16 ErgGuideDataAccess.cs:159
    numeric_sort_order INT NOT NULL,          -- ORDER BY for the UN-number list :809
    alpha_sort_order   INT NOT NULL           -- ORDER BY for the name list :810
);

-- Protective distances (TIIPAD); columns are read by position in the SELECT order.
-- Metric: m / km; imperial: feet / miles. Distances are text (GetString).
CREATE TABLE erg_tiipad_distances (
    erg_tiipad_distances_id INT NOT NULL PRIMARY KEY, -- GetInt32 ErgMaterialDao.cs:508,731
    erg_material_id     INT NOT NULL,         -- GetInt32 :732
    note                TEXT,                 -- GetString after IsDBNull :511,736
    small_iso_m         TEXT NOT NULL,        -- GetString :514-528, :741-757
    small_protd_day_m   TEXT NOT NULL,
    small_protd_night_m TEXT NOT NULL,
    large_iso_m         TEXT NOT NULL,
    large_protd_day_m   TEXT NOT NULL,
    large_protd_night_m TEXT NOT NULL,
    small_iso           TEXT NOT NULL,
    small_protd_day     TEXT NOT NULL,
    small_protd_night   TEXT NOT NULL,
    large_iso           TEXT NOT NULL,
    large_protd_day     TEXT NOT NULL,
    large_protd_night   TEXT NOT NULL,
    is_water_reactive   SMALLINT NOT NULL DEFAULT 0 -- GetInt16 :532,759
);

-- Toxic gases a (water-reactive) distance row gives off: links to other erg_material rows.
CREATE TABLE erg_toxic_gases_key (
    erg_tiipad_distances_id INT NOT NULL,     -- WHERE, ErgMaterialDao.cs:440,582
    erg_material_id         INT NOT NULL      -- GetInt32 :447,589
);

-- Links WISER substances to ERG materials (substance_id belongs to WISER's substance table,
-- which this ERG database does not hold). Must not have name/un_number columns (:719 ORDER BY).
CREATE TABLE substance_erg_material_key (
    substance_id    INT NOT NULL,
    erg_material_id INT NOT NULL
);

-- ------------------------------------------------------------------ guide pages
-- Sentence codes (GuidePageDataFormatter): 5 page title, 2 hazard header (the guide list,
-- ErgGuideDataAccess.cs:16, and a page's header, :105), 3 section heading,
-- 4 sub-heading (rules between), 0/1/6 text styled "zero"/"one"/"six".
CREATE TABLE erg_sentence (
    erg_sentence_id INT NOT NULL PRIMARY KEY, -- GetInt32 ErgGuideDataAccess.cs:96
    value           TEXT NOT NULL,            -- GetString :51,97
    code            INT NOT NULL              -- GetInt32 :98
);
CREATE TABLE erg_guide_page (                 -- one row per sentence of a page, in erg_guide_page_id order
    erg_guide_page_id INT NOT NULL PRIMARY KEY, -- ORDER BY :80
    page              INT NOT NULL,           -- GetInt32 :50
    erg_sentence_id   INT NOT NULL
);
CREATE TABLE erg_guide_distances (            -- ErgGuideDataAccess.GetGuideDistances (SELECT *, by name)
    erg_guide_distances_id INT NOT NULL PRIMARY KEY, -- (int) cast :207
    guide_number           INT NOT NULL,      -- (int) cast :208
    iso                    INT NOT NULL,      -- (int) cast :211
    iso_metric_label       TEXT NOT NULL,     -- (string) cast :212
    iso_std_label          TEXT NOT NULL,     -- (string) cast :213
    iso_sentence_id        INT NOT NULL,      -- (int) cast :214
    iso_solid              INT,               -- optional group :219-225
    iso_solid_metric_label TEXT,
    iso_solid_std_label    TEXT,
    evac                   INT,               -- optional group :228-235
    evac_metric_label      TEXT,
    evac_std_label         TEXT,
    evac_sentence_id       INT,
    evac_is_downwind       TINYINT NOT NULL DEFAULT 0, -- (byte) cast :239
    fire                   INT,               -- optional group :241-249
    fire_metric_label      TEXT,
    fire_std_label         TEXT,
    fire_sentence_id       INT
);

-- ------------------------------------------------------------------ placard / rail / road images
CREATE TABLE erg_image_type (                 -- ErgImageRepository.cs:278, looked up by name LIKE
    erg_image_type_id INT NOT NULL PRIMARY KEY, -- GetInt32 :293
    name              TEXT NOT NULL,          -- GetString :294; ErgImageEnums names PLACARD/RAIL/ROAD
    title             TEXT NOT NULL           -- GetString :295
);
CREATE TABLE erg_image (                      -- read by position, ErgImageRepository.cs:18,326-343
    erg_image_id      INT NOT NULL PRIMARY KEY, -- GetInt32 :326
    erg_image_type_id INT NOT NULL,           -- GetInt32 :327
    title             TEXT,                   -- DbHelper.GetString ((String) cast) :328
    short_title       TEXT,                   -- DbHelper.GetString :329
    display_order     INT NOT NULL,           -- GetInt32 :330
    guide_number      INT,                    -- GetInt32 after IsDBNull :335
    image_width       INT NOT NULL,           -- GetInt32 :338
    image_height      INT NOT NULL,           -- GetInt32 :339
    search_value_id   INT,                    -- GetInt32 after IsDBNull :343
    image             BLOB NOT NULL           -- GetBytes :236 (PNG bytes)
);

-- ------------------------------------------------------------------ reference documents
CREATE TABLE reference_topic_type (           -- ReferenceTopicTypeLoader.cs:27, name = ReferenceTopicTypeTag
    reference_topic_type_id INT NOT NULL PRIMARY KEY, -- GetInt32 :46
    name                    TEXT NOT NULL,    -- GetString :48
    title                   TEXT NOT NULL     -- GetString :49
);
CREATE TABLE reference_topic (                -- TopicRepository.cs TOPIC_SELECT_FROM, LoadTopic :380-392
    reference_topic_id        INT NOT NULL PRIMARY KEY, -- GetInt32(0)
    reference_topic_type_id   INT NOT NULL,
    parent_reference_topic_id INT,            -- NULL = root topic; GetInt32(7) after IsDBNull
    reference_document_id     INT,            -- NULL = heading without a document
    title                     TEXT,           -- DbHelper.GetString(1); NULL -> document title
    tag                       TEXT,           -- DbHelper.GetString(2); 'DRILLDOWN' = own listing
    display_order             INT NOT NULL,   -- ORDER BY
    display_with_children     BOOLEAN NOT NULL DEFAULT 0 -- GetBoolean(3)
);
CREATE TABLE reference_document (             -- ReferenceDocumentDao.cs, TopicRepository.cs
    reference_document_id INT NOT NULL PRIMARY KEY, -- GetInt32 ReferenceDocumentDao.cs:34; TopicRepository GetInt32(4)
    title                 TEXT NOT NULL,      -- GetString :34; DbHelper.GetString(5)
    file_name             TEXT NOT NULL UNIQUE, -- WHERE file_name = :20; DbHelper.GetString(6)
    content               BLOB NOT NULL       -- zlib stream (RFC 1950) of UTF-8 HTML, see below; :84
);
CREATE TABLE reference_document_image (
    reference_document_image_id INT NOT NULL PRIMARY KEY, -- GetInt32 ReferenceDocumentDao.cs:132,226
    reference_document_id       INT NOT NULL,
    file_name                   TEXT NOT NULL, -- GetString :132,226
    image                       BLOB NOT NULL  -- DbHelper.GetBytes :179 (PNG bytes)
);

-- ------------------------------------------------------------------ database version
CREATE TABLE database_version (               -- DatabaseVersionProvider.cs:21, first row only
    version       TEXT NOT NULL,              -- (string) cast :28; the page footer's Database Version
    last_modified DATETIME NOT NULL           -- (DateTime) cast :29; DATETIME -> DateTime
);

-- ================================================================== sample data
--  id  UN    name                          guide  flags
--   1  1017  Chlorine                       124   TIH, 2 distance rows
--   2  1050  Hydrogen chloride, anhydrous   125   TIH (toxic gas of 7)
--   3  1053  Hydrogen sulfide               117   TIH
--   4  1079  Sulfur dioxide                 125   TIH (toxic gas of 7)
--   5  1090  Acetone                        127   no distances
--   6  1093  Acrylonitrile, stabilized      131   may polymerize (131P), no distances
--   7  1836  Thionyl chloride               137   water-reactive: gives off gases 2 and 4
--   8  2810  Sarin                          153   chemical weapon, TIH
--   9  2809  Mercury                        172   no distances
INSERT INTO erg_material (erg_material_id, name, formula, un_number, guide_number,
    is_water_reactive, is_tih, is_chem_weapon, may_polymerize, numeric_sort_order, alpha_sort_order) VALUES
 (1, 'Chlorine',                     'Cl2',    '1017', 124, 0, 1, 0, 0, 1, 3),
 (2, 'Hydrogen chloride, anhydrous', 'HCl',    '1050', 125, 0, 1, 0, 0, 2, 4),
 (3, 'Hydrogen sulfide',             'H2S',    '1053', 117, 0, 1, 0, 0, 3, 5),
 (4, 'Sulfur dioxide',               'SO2',    '1079', 125, 0, 1, 0, 0, 4, 8),
 (5, 'Acetone',                      NULL,     '1090', 127, 0, 0, 0, 0, 5, 1),
 (6, 'Acrylonitrile, stabilized',    NULL,     '1093', 131, 0, 0, 0, 1, 6, 2),
 (7, 'Thionyl chloride',             'SOCl2',  '1836', 137, 1, 0, 0, 0, 7, 9),
 (8, 'Sarin',                        NULL,     '2810', 153, 0, 1, 1, 0, 9, 7),
 (9, 'Mercury',                      'Hg',     '2809', 172, 0, 0, 0, 0, 8, 6);

INSERT INTO erg_tiipad_distances (erg_tiipad_distances_id, erg_material_id, note,
    small_iso_m, small_protd_day_m, small_protd_night_m, large_iso_m, large_protd_day_m, large_protd_night_m,
    small_iso, small_protd_day, small_protd_night, large_iso, large_protd_day, large_protd_night,
    is_water_reactive) VALUES
 (1, 1, NULL, '60', '0.4', '1.5', '500', '3.0', '7.5', '200', '0.3', '1.0', '1500', '1.9', '4.7', 0),
 (2, 1, '(from a ton cylinder)', '100', '0.6', '2.0', '800', '4.5', '9.0', '300', '0.4', '1.3', '2500', '2.8', '5.6', 0),
 (3, 2, NULL, '30', '0.1', '0.3', '200', '0.9', '2.6', '100', '0.1', '0.2', '600', '0.6', '1.6', 0),
 (4, 3, NULL, '30', '0.1', '0.4', '300', '1.7', '4.4', '100', '0.1', '0.3', '1000', '1.1', '2.7', 0),
 (5, 4, NULL, '100', '0.7', '2.2', '800', '5.0', '9.5', '300', '0.4', '1.4', '2500', '3.1', '5.9', 0),
 (6, 7, '(when spilled in water)', '30', '0.1', '0.3', '100', '0.6', '2.0', '100', '0.1', '0.2', '300', '0.4', '1.2', 1),
 (7, 8, '(when used as a weapon)', '60', '0.4', '1.1', '400', '2.1', '4.9', '200', '0.3', '0.7', '1250', '1.3', '3.0', 0);

-- Thionyl chloride spilled in water gives off hydrogen chloride and sulfur dioxide.
INSERT INTO erg_toxic_gases_key (erg_tiipad_distances_id, erg_material_id) VALUES (6, 2), (6, 4);

INSERT INTO substance_erg_material_key (substance_id, erg_material_id) VALUES (1, 1), (2, 7), (3, 6);

-- Sentences 1-31 are shared by several pages; <page> is a page title (code 5) and
-- 1000+<page> its hazard header (code 2).
INSERT INTO erg_sentence (erg_sentence_id, code, value) VALUES
 (1, 3, 'POTENTIAL HAZARDS'),
 (2, 3, 'PUBLIC SAFETY'),
 (3, 3, 'EMERGENCY RESPONSE'),
 (4, 4, 'HEALTH'),
 (5, 4, 'FIRE OR EXPLOSION'),
 (6, 4, 'EVACUATION'),
 (7, 4, 'FIRE'),
 (8, 4, 'SPILL OR LEAK'),
 (9, 6, 'CALL the emergency telephone number on the shipping paper first.'),
 (10, 1, 'Keep unauthorized people away; stay upwind.'),
 (11, 1, 'For highlighted materials see the Table of Initial Isolation and Protective Action Distances.'),
 (12, 0, 'Sample text (made-up test data, not response guidance).'),
 (20, 1, 'Toxic; may be fatal if inhaled.'),
 (21, 1, 'Contact may burn skin and eyes.'),
 (22, 1, 'Highly flammable; vapors may travel to a source of ignition.'),
 (23, 1, 'Does not burn itself but may support combustion.'),
 (24, 1, 'Reacts with water, giving off toxic gases.'),
 (25, 1, 'May polymerize when heated or contaminated.'),
 (26, 1, 'Use dry chemical, CO2 or water spray.'),
 (27, 1, 'Do not get water inside containers.'),
 (28, 1, 'Stop the leak if this can be done without risk.'),
 (29, 1, 'Cover with dry earth or sand.'),
 (30, 1, 'Isolate the spill area for at least 50 meters in all directions.'),
 (31, 1, 'Vapors may cause dizziness.'),
 (117, 5, 'GUIDE 117'), (1117, 2, 'GASES - TOXIC - FLAMMABLE'),
 (124, 5, 'GUIDE 124'), (1124, 2, 'GASES - TOXIC - OXIDIZING'),
 (125, 5, 'GUIDE 125'), (1125, 2, 'GASES - CORROSIVE'),
 (127, 5, 'GUIDE 127'), (1127, 2, 'FLAMMABLE LIQUIDS (WATER-MISCIBLE)'),
 (131, 5, 'GUIDE 131'), (1131, 2, 'FLAMMABLE LIQUIDS - TOXIC'),
 (137, 5, 'GUIDE 137'), (1137, 2, 'SUBSTANCES - WATER-REACTIVE - CORROSIVE'),
 (153, 5, 'GUIDE 153'), (1153, 2, 'SUBSTANCES - TOXIC AND/OR CORROSIVE'),
 (172, 5, 'GUIDE 172'), (1172, 2, 'MERCURY');


-- Short pages that no sample material names; they fill the guide list past one screen.
INSERT INTO erg_sentence (erg_sentence_id, code, value) VALUES
 (118, 5, 'GUIDE 118'), (1118, 2, 'GASES - FLAMMABLE - CORROSIVE'),
 (119, 5, 'GUIDE 119'), (1119, 2, 'GASES - TOXIC - FLAMMABLE'),
 (120, 5, 'GUIDE 120'), (1120, 2, 'GASES - INERT (INCLUDING REFRIGERATED LIQUIDS)'),
 (121, 5, 'GUIDE 121'), (1121, 2, 'GASES - INERT'),
 (122, 5, 'GUIDE 122'), (1122, 2, 'GASES - OXIDIZING (INCLUDING REFRIGERATED LIQUIDS)'),
 (123, 5, 'GUIDE 123'), (1123, 2, 'GASES - TOXIC AND/OR CORROSIVE'),
 (126, 5, 'GUIDE 126'), (1126, 2, 'GASES - COMPRESSED OR LIQUEFIED'),
 (128, 5, 'GUIDE 128'), (1128, 2, 'FLAMMABLE LIQUIDS (WATER-IMMISCIBLE)'),
 (129, 5, 'GUIDE 129'), (1129, 2, 'FLAMMABLE LIQUIDS (WATER-MISCIBLE / NOXIOUS)'),
 (130, 5, 'GUIDE 130'), (1130, 2, 'FLAMMABLE LIQUIDS (WATER-IMMISCIBLE / NOXIOUS)');
INSERT INTO erg_guide_page (erg_guide_page_id, page, erg_sentence_id) VALUES
 (11801,118,118),(11802,118,1118),(11803,118,1),
 (11901,119,119),(11902,119,1119),(11903,119,1),
 (12001,120,120),(12002,120,1120),(12003,120,1),
 (12101,121,121),(12102,121,1121),(12103,121,1),
 (12201,122,122),(12202,122,1122),(12203,122,1),
 (12301,123,123),(12302,123,1123),(12303,123,1),
 (12601,126,126),(12602,126,1126),(12603,126,1),
 (12801,128,128),(12802,128,1128),(12803,128,1),
 (12901,129,129),(12902,129,1129),(12903,129,1),
 (13001,130,130),(13002,130,1130),(13003,130,1);

-- Pages: erg_guide_page_id = page * 100 + position of the sentence on the page.
--   title, header, POTENTIAL HAZARDS, HEALTH, h.., FIRE OR EXPLOSION, f.., PUBLIC SAFETY, CALL,
--   keep away, EVACUATION, e, EMERGENCY RESPONSE, FIRE, r, SPILL OR LEAK, s, sample note
INSERT INTO erg_guide_page (erg_guide_page_id, page, erg_sentence_id) VALUES
 (11701,117,117),(11702,117,1117),(11703,117,1),(11704,117,4),(11705,117,20),(11706,117,5),(11707,117,22),(11708,117,2),(11709,117,9),
 (11710,117,10),(11711,117,6),(11712,117,11),(11713,117,3),(11714,117,7),(11715,117,26),(11716,117,8),(11717,117,28),(11718,117,12),
 (12401,124,124),(12402,124,1124),(12403,124,1),(12404,124,4),(12405,124,20),(12406,124,5),(12407,124,23),(12408,124,2),(12409,124,9),
 (12410,124,10),(12411,124,6),(12412,124,11),(12413,124,3),(12414,124,7),(12415,124,26),(12416,124,8),(12417,124,28),(12418,124,12),
 (12501,125,125),(12502,125,1125),(12503,125,1),(12504,125,4),(12505,125,20),(12506,125,21),(12507,125,5),(12508,125,23),(12509,125,2),(12510,125,9),
 (12511,125,10),(12512,125,6),(12513,125,11),(12514,125,3),(12515,125,7),(12516,125,26),(12517,125,8),(12518,125,28),(12519,125,12),
 (12701,127,127),(12702,127,1127),(12703,127,1),(12704,127,4),(12705,127,31),(12706,127,5),(12707,127,22),(12708,127,2),(12709,127,9),
 (12710,127,10),(12711,127,6),(12712,127,30),(12713,127,3),(12714,127,7),(12715,127,26),(12716,127,8),(12717,127,29),(12718,127,12),
 (13101,131,131),(13102,131,1131),(13103,131,1),(13104,131,4),(13105,131,20),(13106,131,5),(13107,131,22),(13108,131,25),(13109,131,2),(13110,131,9),
 (13111,131,10),(13112,131,6),(13113,131,30),(13114,131,3),(13115,131,7),(13116,131,26),(13117,131,8),(13118,131,29),(13119,131,12),
 (13701,137,137),(13702,137,1137),(13703,137,1),(13704,137,4),(13705,137,21),(13706,137,5),(13707,137,24),(13708,137,2),(13709,137,9),
 (13710,137,10),(13711,137,6),(13712,137,11),(13713,137,3),(13714,137,7),(13715,137,27),(13716,137,8),(13717,137,29),(13718,137,12),
 (15301,153,153),(15302,153,1153),(15303,153,1),(15304,153,4),(15305,153,20),(15306,153,5),(15307,153,23),(15308,153,2),(15309,153,9),
 (15310,153,10),(15311,153,6),(15312,153,11),(15313,153,3),(15314,153,7),(15315,153,26),(15316,153,8),(15317,153,28),(15318,153,12),
 (17201,172,172),(17202,172,1172),(17203,172,1),(17204,172,4),(17205,172,31),(17206,172,5),(17207,172,23),(17208,172,2),(17209,172,9),
 (17210,172,10),(17211,172,6),(17212,172,30),(17213,172,3),(17214,172,7),(17215,172,26),(17216,172,8),(17217,172,29),(17218,172,12);

INSERT INTO erg_guide_distances (erg_guide_distances_id, guide_number, iso, iso_metric_label, iso_std_label,
    iso_sentence_id, iso_solid, iso_solid_metric_label, iso_solid_std_label, evac, evac_metric_label,
    evac_std_label, evac_sentence_id, evac_is_downwind, fire, fire_metric_label, fire_std_label, fire_sentence_id) VALUES
 (1, 127, 50, '50 meters', '150 feet', 30, NULL, NULL, NULL, 300, '300 meters', '1000 feet', 10, 1, 800, '800 meters', '1/2 mile', 26);

-- Every image is the same blank 400x400 white PNG placeholder.
CREATE TEMP TABLE blank (png BLOB);
INSERT INTO blank VALUES (X'89504E470D0A1A0A0000000D49484452000001900000019008020000000FDDA19B000003E24944415478DAEDD4310D00000CC3B0F227DDA2D831C986902329C0139100302C00C3020C0BC0B0000C0B302C00C302302CC0B0000C0BC0B000C302302C00C3020C0BC0B0000C0B302C00C302302CC0B0000C0BC0B000C302302C00C3020C0BC0B000C302302C00C3020C0BC0B0000C0B302C00C302302CC0B0000C0BC0B000C302302C00C3020C0BC0B0000C0B302C00C302302CC0B0000C0BC0B000C302302C00C3020C0BC0B000C302302C00C3020C0BC0B0000C0B302C00C302302CC0B0000C0BC0B000C302302C00C3020C0BC0B0000C0B302C00C302302CC0B0000C0BC0B000C302302C00C3020C0BC0B000C302302C00C3020C0BC0B0000C0B302C00C302302CC0B0000C0BC0B000C302302C00C3020C0BC0B0000C0B302C00C302302CC0B0000C0BC0B000C302302C00C3020C0BC0B000C302302C00C3020C0BC0B0000C0B302C00C302302CC0B0000C0BC0B000C302302C00C3020C0BC0B0000C0B302C00C302302CC0B0000C0BC0B000C302302C00C3020C0BC0B000C302302C00C3020C0BC0B0000C0B302C00C302302CC0B0000C0BC0B000C302302C00C3020C0BC0B0000C0B302C00C302302CC0B0000C0BC0B000C302302C00C3020C0BC0B000C302302C00C3020C0BC0B0000C0B302C00C302302CC0B0000C0BC0B000C302302C00C3020C0BC0B0000C0B302C00C302302CC0B0000C0BC0B000C302302C00C3020C0BC0B000C302302C00C3020C0BC0B0000C0B302C00C302302CC0B0000C0BC0B000C302302C00C3020C0BC0B0000C0B302C00C302302CC0B0000C0BC0B000C302302C00C3020C0BC0B000C302302C00C3020C0BC0B0000C0B302C00C302302CC0B0000C0BC0B000C302302C00C3020C0BC0B0000C0B302C00C302302CC0B0000C0BC0B000C302302CC0B024000C0BC0B000C302302C00C3020C0BC0B0000C0B302C00C302302CC0B0000C0BC0B000C302302C00C3020C0BC0B0000C0B302C00C302302CC0B0000C0BC0B000C302302CC0B0000C0BC0B000C302302C00C3020C0BC0B0000C0B302C00C302302CC0B0000C0BC0B000C302302C00C3020C0BC0B0000C0B302C00C302302CC0B0000C0BC0B000C302302CC0B0000C0BC0B000C302302C00C3020C0BC0B0000C0B302C00C302302CC0B0000C0BC0B000C302302C00C3020C0BC0B0000C0B302C00C302302CC0B0000C0BC0B000C302302CC0B0000C0BC0B000C302302C00C3020C0BC0B0000C0B302C00C302302CC0B0000C0BC0B000C302302C00C3020C0BC0B0000C0B302C00C302302CC0B0000C0BC0B000C302302CC0B0000C0BC0B000C302302C00C3020C0BC0B0000C0B302C00C302302CC0B0000C0BC0B000C302302C00C3020C0BC0B0000C0B302C00C302302CC0B0002E0D7C3F1A7515B6BB0F0000000049454E44AE426082');

INSERT INTO erg_image_type (erg_image_type_id, name, title) VALUES
 (1, 'PLACARD', 'Placards'),
 (2, 'RAIL',    'Rail Car Identification Chart'),
 (3, 'ROAD',    'Road Trailer Identification Chart');

INSERT INTO erg_image (erg_image_id, erg_image_type_id, title, short_title, display_order, guide_number,
    image_width, image_height, search_value_id, image)
SELECT v.*, blank.png FROM blank, (VALUES
 (1, 1, 'Class 2 - Poison Gas', 'Poison Gas', 1, 124, 400, 400, NULL),
 (2, 1, 'Class 3 - Flammable Liquid', 'Flammable Liq.', 2, 127, 400, 400, NULL),
 (3, 1, 'Class 8 - Corrosive', 'Corrosive', 3, 153, 400, 400, NULL),
 (4, 2, 'Pressure Tank Car', 'Pressure Tank', 1, 117, 400, 400, NULL),
 (5, 2, 'Box Car', 'Box Car', 2, 128, 400, 400, NULL),
 (6, 3, 'Corrosive Liquid Tank Trailer', 'Corrosive Tank', 1, 137, 400, 400, NULL),
 (7, 3, 'Dry Van', 'Dry Van', 2, 128, 400, 400, NULL)) AS v;

INSERT INTO reference_topic_type (reference_topic_type_id, name, title) VALUES
 (1, 'ERG', 'Emergency Response Guidebook');

-- content = zlib stream (RFC 1950: 2-byte header 78 xx, deflate data, Adler-32) of the UTF-8 HTML
-- shown above each row; made with Python zlib.compress(html.encode('utf-8'), 9), read back by
-- BinaryDataConverter.Decompress (SharpZipLib InflaterInputStream).
-- 1 MaterialGuidelinesNote.html:
--   <h3>About the material list</h3>
--   <p>Highlighted materials are TIH, water-reactive or chemical weapons: see Prot. Distances. A P after the guide number: may polymerize.</p>
INSERT INTO reference_document (reference_document_id, title, file_name, content) VALUES
 (1, 'About the Material List', 'MaterialGuidelinesNote.html',
  X'78DA3D8D3B0EC23010447B4E310780A4A08BAC4891284297820B6C9C25B664C7963F44E1F42C1414D3CCEF2973ED8739D48262189E0A274B0ECEE6A25AC94E2AF6A35D8D13155EFE8D0C4A8CC77D3C63FF5A97C4A48B7D31428236ECAD969B9D29862D77C8CC9852280D6EF24C9BE6DC60C0047ACAF8C75EAB5D185BF533A74E380762708717DA9B1BD5C6FE0318B23C01');
-- 2 p1_HowToUse.html:
--   <h3>How to use this guidebook</h3>
--   <p>Find the material by ID number or name, then read its guide page.</p>
INSERT INTO reference_document (reference_document_id, title, file_name, content) VALUES
 (2, 'How to Use this Guidebook', 'p1_HowToUse.html',
  X'78DA2DCC410A80201046E17DA7F80F10B5682BAE22EA18230E35948E9812DDBE82D6DFE3996DB0B35E288A7A32CA2627D62A9E9DEA6EFA571B93EC24D1BFC60854380B1D70379611B106C7199A112970FB251199C943CAFF41A2953BD327FB00AC0E245A');
-- 3 p3-5_Contents.html:
--   <h3>Contents</h3>
--   <p><a href="wiser://dbLookup?file=p1_HowToUse.html">How to use</a><br/><a href="wiser://dbLookup?file=p15_PlacardsIntro.html">Placards</a></p>
INSERT INTO reference_document (reference_document_id, title, file_name, content) VALUES
 (3, 'Contents', 'p3-5_Contents.html',
  X'78DAB3C930B673CECF2B49CD2B29B6D10772B86C0AEC6C1215328A52D36C95CA338B538BACF4F553927CF2F3B34B0BECD33273526D0B0CE33DF2CB43F2438B53F5324A727394EC805C85927C85D2E2541BFD443B9BA4227DC26698C607E424262716A5147BE69514E5434D828981CDD12FB00300161736DB');
-- 4 p15_PlacardsIntro.html:
--   <h3>Placards</h3>
--   <p>Use a placard only when the ID number is unknown.</p><img src="images/placard_sample.png"/>
INSERT INTO reference_document (reference_document_id, title, file_name, content) VALUES
 (4, 'Placards', 'p15_PlacardsIntro.html',
  X'78DA2DCB310EC2300C46E19D53FCEA019A81D56462616361466E6B2511896BC55415B707A98CEF931EE573BC579EB92F4EE11727B2F87001C30EC6AAF5833D8BE29D05B72B746B937414C7A62F5D771D2958A4D212BCCF97A1344EE2E1FF3F9D9B55194DD310E2175961269A');
-- 5 p18_RailCarCaution.html:
--   <h3>Rail car chart</h3>
--   <p>Caution: shows general car shapes only.</p>
INSERT INTO reference_document (reference_document_id, title, file_name, content) VALUES
 (5, 'Rail Car Identification Chart', 'p18_RailCarCaution.html',
  X'78DAB3C930B60B4ACCCC51484E2C5248CE482C2AB1D1070A71D914D83927969664E6E759291467E497172BA4A7E6A51625421416672416A4162BE4E7E554EAD9E817D801003EEE17E0');
-- 6 p19_RoadTrailerCaution.html:
--   <h3>Road trailer chart</h3>
--   <p>Caution: shows general trailer shapes only.</p>
INSERT INTO reference_document (reference_document_id, title, file_name, content) VALUES
 (6, 'Road Trailer Identification Chart', 'p19_RoadTrailerCaution.html',
  X'78DAB3C930B60BCA4F4C5128294ACCCC492D5248CE482C2AB1D1070A73D914D83927969664E6E759291467E497172BA4A7E6A51625E6C01517672416A4162BE4E7E554EAD9E817D80100294A1B58');

INSERT INTO reference_document_image (reference_document_image_id, reference_document_id, file_name, image)
SELECT 1, 4, 'placard_sample.png', png FROM blank;

-- Topics of type ERG: root topics (parent NULL) in display_order; a topic without a document is a
-- heading listing its children; a NULL title shows the document's title.
INSERT INTO reference_topic (reference_topic_id, reference_topic_type_id, parent_reference_topic_id,
    reference_document_id, title, tag, display_order, display_with_children) VALUES
 (1, 1, NULL, 2, NULL, NULL, 1, 0),
 (2, 1, NULL, 3, NULL, NULL, 2, 0),
 (3, 1, NULL, NULL, 'Identification Charts', NULL, 3, 0),
 (4, 1, 3,    4,    NULL,                       NULL, 1, 0),
 (5, 1, 3,    5,    NULL,                       NULL, 2, 0),
 (6, 1, 3,    6,    NULL,                       NULL, 3, 0),
 (7, 1, NULL, 1, NULL, NULL, 4, 0);

INSERT INTO database_version (version, last_modified) VALUES ('2008.1', '2008-06-01 00:00:00');

DROP TABLE temp.blank;
