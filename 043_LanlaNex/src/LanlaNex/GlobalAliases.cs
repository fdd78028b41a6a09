// The core's classes each stand under one name; these aliases let the code that writes the other
// prefix reach the same class.
global using OBRAVOMain = LanlaNex.PPLMain;
