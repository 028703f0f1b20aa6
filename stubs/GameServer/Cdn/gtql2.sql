-- The quest texts and game tips ({lang}_gtql2.bin): the tables and columns that the game's SQL reads from it (CSQLiteManager), with a few plain rows.
CREATE TABLE QUEST (SEQ INTEGER, REPEAT_YN INTEGER, NESTED_YN INTEGER, REWARD_TYPE INTEGER, REWARD_AMOUNT INTEGER, NEXT_QUEST INTEGER, GAME_TYPE INTEGER, QUEST_NAME TEXT, QUEST_DETAIL TEXT);
INSERT INTO QUEST VALUES
  (1, 0, 1, 1, 10000, 2, 0, 'Welcome', 'Play any game once.'),
  (2, 0, 0, 1, 20000, 0, 0, 'Regular', 'Play any game 3 times.'),
  (3, 1, 0, 2, 50000, 0, 0, 'Daily spins', 'Spin 5 times.'),
  (93, 1, 0, 1, 30000, 0, 0, 'VIP 1', 'Reach VIP level 1.'),
  (94, 1, 0, 1, 50000, 0, 0, 'VIP 2', 'Reach VIP level 2.');

CREATE TABLE GAME_TIP (GAME_TYPE INTEGER, TIP_MSG TEXT);
INSERT INTO GAME_TIP VALUES (0, 'Collect your time bonus every few hours.'), (1, 'Bet more to raise your level faster.'), (2, 'Check the pay table before you spin.');
