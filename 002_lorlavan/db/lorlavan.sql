-- Database of the lorlavan program (MariaDB): the tables and rows the program reads.
-- Create it as the database's administrator:  mariadb -u root < 002_lorlavan/db/lorlavan.sql
-- It matches the connection string "lorlavan" of App.config.

CREATE DATABASE IF NOT EXISTS lorlavan CHARACTER SET utf8mb4 COLLATE utf8mb4_unicode_ci;
CREATE USER IF NOT EXISTS 'lorlavan'@'localhost' IDENTIFIED BY 'lorlavan';
CREATE USER IF NOT EXISTS 'lorlavan'@'127.0.0.1' IDENTIFIED BY 'lorlavan';
GRANT ALL PRIVILEGES ON lorlavan.* TO 'lorlavan'@'localhost';
GRANT ALL PRIVILEGES ON lorlavan.* TO 'lorlavan'@'127.0.0.1';
USE lorlavan;

-- Users; the password is stored as CSecurity encrypts it. "temporary" is logged in at start; the
-- sample user "jnovak" (Jan Novak) logs in with the password "heslo".
CREATE TABLE IF NOT EXISTS users (
  userID INT AUTO_INCREMENT PRIMARY KEY,
  userName VARCHAR(64) NOT NULL UNIQUE,
  firstName VARCHAR(64),
  lastName VARCHAR(64),
  password VARCHAR(256),
  grade INT NOT NULL DEFAULT 0
);
INSERT IGNORE INTO users (userName, firstName, lastName, password, grade) VALUES ('temporary', 'Temporary', 'User', '', 0),
  ('jnovak', 'Jan', 'Novak', 'fod6DVXFWR8WwerWR2KO29uJkSFrdL5IcZlpJsO1oK8=', 0);

-- Lessons of a subject and the mode of each of their three slots: 1 lesson, 2 auto_lesson, 3 test_run.
CREATE TABLE IF NOT EXISTS lessons (
  subjectID INT NOT NULL,
  lessonNumber VARCHAR(8) NOT NULL,
  firstMode INT NOT NULL,
  secondMode INT NOT NULL,
  thirdMode INT NOT NULL,
  PRIMARY KEY (subjectID, lessonNumber)
);
INSERT IGNORE INTO lessons VALUES (1, '01', 1, 2, 3), (1, '02', 1, 2, 3), (1, '03', 1, 3, 1);

-- Results of the exercises of a profile's instance (CResutAction writes result, nthresult, results);
-- a lesson's "OK" rows give the slot the profile is at. The profile is the user's userID.
CREATE TABLE IF NOT EXISTS Exercise (
  exType INT NOT NULL,
  exNumber INT NOT NULL,
  profileID INT NOT NULL,
  instanceID INT NOT NULL,
  result TEXT,
  nthresult INT NOT NULL DEFAULT 0,
  results TEXT,
  PRIMARY KEY (exType, exNumber, profileID, instanceID)
);
INSERT IGNORE INTO Exercise (exType, exNumber, profileID, instanceID) VALUES
  (4, 1, 1, 1), (41, 1, 1, 1), (95, 1, 1, 1), (4, 2, 1, 1), (3, 2, 1, 1), (13, 2, 1, 1), (4, 3, 1, 1), (95, 3, 1, 1);
INSERT IGNORE INTO Exercise (exType, exNumber, profileID, instanceID)
  SELECT e.exType, e.exNumber, u.userID, e.instanceID FROM Exercise e JOIN users u ON u.userName = 'jnovak' WHERE e.profileID = 1;
