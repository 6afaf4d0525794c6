-- bible.db: a small sample of the data that Window1 reads.
-- Make bible.db from it with: sqlite3 src/Files/bible.db < src/Files/bible.sql
-- Verses: Genesis 1:1-3, 2:1-2 and John 1:1-3, 3:16; ids follow the whole-Bible numbering.

create table main (id integer, engs text, engf text, chinesef text, chineses text, sengs text);
insert into main values (1, 'Gen', 'Genesis', '創世記', '創', 'Ge');
insert into main values (43, 'John', 'John', '約翰福音', '約', 'Jn');

-- plain text
create table nstrunv (id integer, engs text, chap integer, sec integer, txt text);
insert into nstrunv values (1, 'Gen', 1, 1, '起初，神創造天地。');
insert into nstrunv values (2, 'Gen', 1, 2, '地是空虛混沌，淵面黑暗；神的靈運行在水面上。');
insert into nstrunv values (3, 'Gen', 1, 3, '神說：「要有光」，就有了光。');
insert into nstrunv values (32, 'Gen', 2, 1, '天地萬物都造齊了。');
insert into nstrunv values (33, 'Gen', 2, 2, '到第七日，神造物的工已經完畢，就在第七日歇了他一切的工，安息了。');
insert into nstrunv values (26046, 'John', 1, 1, '太初有道，道與神同在，道就是神。');
insert into nstrunv values (26047, 'John', 1, 2, '這道太初與神同在。');
insert into nstrunv values (26048, 'John', 1, 3, '萬物是藉著他造的；凡被造的，沒有一樣不是藉著他造的。');
insert into nstrunv values (26137, 'John', 3, 16, '神愛世人，甚至將他的獨生子賜給他們，叫一切信他的，不致滅亡，反得永生。');

create table nstrkjv (id integer, engs text, chap integer, sec integer, txt text);
insert into nstrkjv values (1, 'Gen', 1, 1, 'In the beginning God created the heaven and the earth.');
insert into nstrkjv values (2, 'Gen', 1, 2, 'And the earth was without form, and void; and darkness was upon the face of the deep. And the Spirit of God moved upon the face of the waters.');
insert into nstrkjv values (3, 'Gen', 1, 3, 'And God said, Let there be light: and there was light.');
insert into nstrkjv values (32, 'Gen', 2, 1, 'Thus the heavens and the earth were finished, and all the host of them.');
insert into nstrkjv values (33, 'Gen', 2, 2, 'And on the seventh day God ended his work which he had made; and he rested on the seventh day from all his work which he had made.');
insert into nstrkjv values (26046, 'John', 1, 1, 'In the beginning was the Word, and the Word was with God, and the Word was God.');
insert into nstrkjv values (26047, 'John', 1, 2, 'The same was in the beginning with God.');
insert into nstrkjv values (26048, 'John', 1, 3, 'All things were made by him; and without him was not any thing made that was made.');
insert into nstrkjv values (26137, 'John', 3, 16, 'For God so loved the world, that he gave his only begotten Son, that whosoever believeth in him should not perish, but have everlasting life.');

-- the same verses with Strong's numbers after words
create table unv (id integer, engs text, chap integer, sec integer, txt text);
insert into unv values (1, 'Gen', 1, 1, '起初<WH7225>，神<WH430>創造<WH1254>天<WH8064>地<WH776>。');
insert into unv values (2, 'Gen', 1, 2, '地<WH776>是空虛混沌，淵面黑暗；神<WH430>的靈運行在水面上。');
insert into unv values (3, 'Gen', 1, 3, '神<WH430>說：「要有光<WH216>」，就有了光<WH216>。');
insert into unv values (32, 'Gen', 2, 1, '天<WH8064>地<WH776>萬物都造齊了。');
insert into unv values (33, 'Gen', 2, 2, '到第七日，神<WH430>造物的工已經完畢，就在第七日歇了他一切的工，安息了。');
insert into unv values (26046, 'John', 1, 1, '太初<WG746>有<WG1510>道<WG3056>，道<WG3056>與<WG4314>神<WG2316>同在<WG1510>，道<WG3056>就是<WG1510>神<WG2316>。');
insert into unv values (26047, 'John', 1, 2, '這道太初<WG746>與神<WG2316>同在。');
insert into unv values (26048, 'John', 1, 3, '萬物是藉著他造的<WG1096>；凡被造的，沒有一樣不是藉著他造的。');
insert into unv values (26137, 'John', 3, 16, '神<WG2316>愛<WG25>世人，甚至將他的獨生子賜給他們，叫一切信他的，不致滅亡，反得永生。');

create table kjv (id integer, engs text, chap integer, sec integer, txt text);
insert into kjv values (1, 'Gen', 1, 1, 'In the beginning<WH7225> God<WH430> created<WH1254> the heaven<WH8064> and the earth<WH776>.');
insert into kjv values (2, 'Gen', 1, 2, 'And the earth<WH776> was without form, and void; and darkness was upon the face of the deep. And the Spirit of God<WH430> moved upon the face of the waters.');
insert into kjv values (3, 'Gen', 1, 3, 'And God<WH430> said, Let there be light<WH216>: and there was light<WH216>.');
insert into kjv values (32, 'Gen', 2, 1, 'Thus the heavens<WH8064> and the earth<WH776> were finished, and all the host of them.');
insert into kjv values (33, 'Gen', 2, 2, 'And on the seventh day God<WH430> ended his work which he had made; and he rested on the seventh day from all his work which he had made.');
insert into kjv values (26046, 'John', 1, 1, 'In<WG1722> the beginning<WG746> was<WG1510> the Word<WG3056>, and<WG2532> the Word<WG3056> was<WG1510> with<WG4314> God<WG2316>, and<WG2532> the Word<WG3056> was<WG1510> God<WG2316>.');
insert into kjv values (26047, 'John', 1, 2, 'The same was in the beginning<WG746> with God<WG2316>.');
insert into kjv values (26048, 'John', 1, 3, 'All things were made<WG1096> by him; and without him was not any thing made that was made.');
insert into kjv values (26137, 'John', 3, 16, 'For God<WG2316> so loved<WG25> the world, that he gave his only begotten Son, that whosoever believeth in him should not perish, but have everlasting life.');

-- word analysis; wid=0 is the whole verse, Hebrew spans stand between 12 and 21
create table lparsing (id integer, engs text, chap integer, sec integer, wid integer, word text, sn text, wform text, orig text, exp text, remark text);
insert into lparsing values (1, 'Gen', 1, 1, 0, 'בְּרֵאשִׁית בָּרָא אֱלֹהִים אֵת הַשָּׁמַיִם וְאֵת הָאָרֶץ׃', '', '', '', '在一切的開頭，神把天和地造了出來。', '');
insert into lparsing values (2, 'Gen', 1, 1, 1, 'בְּרֵאשִׁית', '7225', '介系詞 12בְּ21 + 名詞，陰性單數 12רֵאשִׁית21', 'רֵאשִׁית', '開頭，起初', '字根是 12רֹאשׁ21，頭');
insert into lparsing values (3, 'Gen', 1, 1, 2, 'בָּרָא', '1254', '動詞，Qal 完成式，三單陽 12בָּרָא21', 'בָּרָא', '創造', '聖經裡這個動詞的主詞只有神');
insert into lparsing values (4, 'Gen', 1, 1, 3, 'אֱלֹהִים', '430', '名詞，陽性複數 12אֱלֹהִים21', 'אֱלֹהִים', '神', '形式是複數，動詞卻用單數');
insert into lparsing values (5, 'Gen', 1, 1, 4, 'אֵת', '853', '受詞記號 12אֵת21', 'אֵת', '（標明直接受詞）', '中文不譯出');
insert into lparsing values (6, 'Gen', 1, 1, 5, 'הַשָּׁמַיִם', '8064', '冠詞 12הַ21 + 名詞，陽性複數 12שָׁמַיִם21', 'שָׁמַיִם', '天，天空', '只有複數形');
insert into lparsing values (7, 'Gen', 1, 1, 6, 'וְאֵת', '853', '連接詞 12וְ21 + 受詞記號 12אֵת21', 'אֵת', '和（標明直接受詞）', '連接詞把天和地連在一起');
insert into lparsing values (8, 'Gen', 1, 1, 7, 'הָאָרֶץ', '776', '冠詞 12הָ21 + 名詞，陰性單數 12אֶרֶץ21', 'אֶרֶץ', '地，土地', '天和地合起來指全宇宙');

-- Greek word analysis; pro is the part of speech, wform the grammar code
create table fhlwhparsing (id integer, engs text, chap integer, sec integer, wid integer, word text, sn text, pro text, wform text, orig text, exp text, remark text);
insert into fhlwhparsing values (1, 'John', 1, 1, 0, 'Ἐν ἀρχῇ ἦν ὁ λόγος, καὶ ὁ λόγος ἦν πρὸς τὸν θεόν, καὶ θεὸς ἦν ὁ λόγος.', '', '', '', '', '在起初已經有道；道與神同在，道本身就是神。', '');
insert into fhlwhparsing values (2, 'John', 1, 1, 1, 'Ἐν', '1722', 'p', '', 'ἐν', '在…裡', '');
insert into fhlwhparsing values (3, 'John', 1, 1, 2, 'ἀρχῇ', '746', 'n', 'dsf', 'ἀρχή', '開始，起頭', '沒有冠詞，和 12Ἐν21 連用指「太初」');
insert into fhlwhparsing values (4, 'John', 1, 1, 3, 'ἦν', '1510', 'v', 'iai3s', 'εἰμί', '是，有，在', '不完成時態，說出道一直都在');
insert into fhlwhparsing values (5, 'John', 1, 1, 4, 'ὁ', '3588', 'ra', 'nsm', 'ὁ', '這（冠詞）', '');
insert into fhlwhparsing values (6, 'John', 1, 1, 5, 'λόγος', '3056', 'n', 'nsm', 'λόγος', '話，道', '');
insert into fhlwhparsing values (7, 'John', 1, 1, 6, 'καὶ', '2532', 'c', '', 'καί', '和，並且', '');
insert into fhlwhparsing values (8, 'John', 1, 1, 7, 'ὁ', '3588', 'ra', 'nsm', 'ὁ', '這（冠詞）', '');
insert into fhlwhparsing values (9, 'John', 1, 1, 8, 'λόγος', '3056', 'n', 'nsm', 'λόγος', '話，道', '');
insert into fhlwhparsing values (10, 'John', 1, 1, 9, 'ἦν', '1510', 'v', 'iai3s', 'εἰμί', '是，有，在', '');
insert into fhlwhparsing values (11, 'John', 1, 1, 10, 'πρὸς', '4314', 'p', '', 'πρός', '向，與…同在', '帶直接受格，有面向對方的意思');
insert into fhlwhparsing values (12, 'John', 1, 1, 11, 'τὸν', '3588', 'ra', 'asm', 'ὁ', '這（冠詞）', '');
insert into fhlwhparsing values (13, 'John', 1, 1, 12, 'θεόν', '2316', 'n', 'asm', 'θεός', '神', '');
insert into fhlwhparsing values (14, 'John', 1, 1, 13, 'καὶ', '2532', 'c', '', 'καί', '和，並且', '');
insert into fhlwhparsing values (15, 'John', 1, 1, 14, 'θεὸς', '2316', 'n', 'nsm', 'θεός', '神', '12θεὸς21 沒有冠詞又放在句首，說的是道的本質');
insert into fhlwhparsing values (16, 'John', 1, 1, 15, 'ἦν', '1510', 'v', 'iai3s', 'εἰμί', '是，有，在', '');
insert into fhlwhparsing values (17, 'John', 1, 1, 16, 'ὁ', '3588', 'ra', 'nsm', 'ὁ', '這（冠詞）', '');
insert into fhlwhparsing values (18, 'John', 1, 1, 17, 'λόγος', '3056', 'n', 'nsm', 'λόγος', '話，道', '有冠詞，是句子的主詞');

-- lexicons, keyed by the five-digit number
create table hfhl (hsnum text, txt text);
insert into hfhl values ('00216', 'אוֹר 光，光明；也比喻喜樂和救恩。');
insert into hfhl values ('00430', 'אֱלֹהִים 神；複數形式，多指以色列的神。');
insert into hfhl values ('00776', 'אֶרֶץ 地，土地，國家；和天相對。');
insert into hfhl values ('00853', 'אֵת 直接受詞的記號，本身不翻譯。');
insert into hfhl values ('01254', 'בָּרָא 創造，造出；主詞總是神。');
insert into hfhl values ('07225', 'רֵאשִׁית 起初，開端；也指最好的、首先的部分。');
insert into hfhl values ('08064', 'שָׁמַיִם 天，天空，神的居所；只用複數。');

create table bdb (hsnum text, txt text);
insert into bdb values ('00216', 'light: daylight, the light of the sun and of lamps; in figures, joy and life.');
insert into bdb values ('00430', 'God, gods: plural in form; of the God of Israel it takes a singular verb.');
insert into bdb values ('00776', 'earth, land: the whole earth, or a country and its ground.');
insert into bdb values ('00853', 'sign of the definite direct object; not translated.');
insert into bdb values ('01254', 'to create, shape: said of God only, of making what was not there.');
insert into bdb values ('07225', 'beginning, first, chief: the first of a time or the best of a thing.');
insert into bdb values ('08064', 'heavens, sky: the visible sky and the abode of God.');

create table gfhl (gsnum text, txt text);
insert into gfhl values ('00025', 'ἀγαπάω 愛，看重，樂意為對方付出。');
insert into gfhl values ('00746', 'ἀρχή 開始，起頭；也指首領和權勢。');
insert into gfhl values ('01096', 'γίνομαι 成為，發生，被造。');
insert into gfhl values ('01510', 'εἰμί 是，有，在。');
insert into gfhl values ('01722', 'ἐν 在…裡，在…中，藉著。');
insert into gfhl values ('02316', 'θεός 神。');
insert into gfhl values ('02532', 'καί 和，並且，也。');
insert into gfhl values ('03056', 'λόγος 話，言語，道理；約翰福音用來稱呼基督。');
insert into gfhl values ('03588', 'ὁ, ἡ, τό 定冠詞，這。');
insert into gfhl values ('04314', 'πρός 向，往，與…同在。');

create table thayer (gsnum text, txt text);
insert into thayer values ('00025', 'to love, to value highly, to be well pleased with.');
insert into thayer values ('00746', 'beginning, origin; the first place, rule, magistracy.');
insert into thayer values ('01096', 'to become, to come into being, to be made, to happen.');
insert into thayer values ('01510', 'to be, to exist, to be present.');
insert into thayer values ('01722', 'in, on, among; by means of.');
insert into thayer values ('02316', 'God; a god or goddess.');
insert into thayer values ('02532', 'and, also, even.');
insert into thayer values ('03056', 'a word, saying, account, reason; in John, the Word who is Christ.');
insert into thayer values ('03588', 'the definite article, the.');
insert into thayer values ('04314', 'to, towards, with; facing someone.');

-- notes; tag 3 is the daily reading shown in the 每天讀經 tab
create table comment (engs text, bchap integer, bsec integer, echap integer, esec integer, tag integer, txt text);
insert into comment values ('Gen', 1, 1, 2, 2, 3, '創造的記載從神開始：天地萬物都出於他，到第七日工作完成，他就安息。');
insert into comment values ('Gen', 1, 3, 1, 3, 3, '神一說話就有了光；祂的話帶著能力。');
insert into comment values ('Gen', 1, 1, 1, 31, 1, '創世記第一章的大綱：六日的創造。');
insert into comment values ('John', 1, 1, 1, 3, 3, '約翰用「道」稱呼耶穌：他從起初就與神同在，萬物都藉著他造成。');
