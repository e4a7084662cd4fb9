-- Database, user and table of the gateway tests (run as MariaDB's root through its socket).
CREATE DATABASE IF NOT EXISTS studioado_test;
CREATE USER IF NOT EXISTS 'studioado'@'localhost' IDENTIFIED BY 'studioado';
GRANT ALL ON studioado_test.* TO 'studioado'@'localhost';
DROP TABLE IF EXISTS studioado_test.tanks;
CREATE TABLE studioado_test.tanks (id INT AUTO_INCREMENT PRIMARY KEY, name VARCHAR(20), level DOUBLE, filled DATETIME);
INSERT INTO studioado_test.tanks (name, level, filled) VALUES
  ('T1', 12.5, '2024-01-02 03:04:05'), ('T2', 80, '2024-02-03 04:05:06'), ('T3', NULL, NULL);
