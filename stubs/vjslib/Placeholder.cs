namespace java.lang { }
