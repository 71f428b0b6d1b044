-- Database, table and user of the credits service; load it as root: mysql < schema.sql
CREATE DATABASE IF NOT EXISTS credit_db;

CREATE TABLE IF NOT EXISTS credit_db.credit (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    description VARCHAR(50) NOT NULL,
    date_created DATE NOT NULL,
    date_updated DATE NOT NULL
);

CREATE USER IF NOT EXISTS 'credit_user'@'localhost' IDENTIFIED BY 'credit_pass';
GRANT SELECT, INSERT, UPDATE, DELETE ON credit_db.* TO 'credit_user'@'localhost';
