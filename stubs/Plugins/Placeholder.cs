namespace Procurios.Public { }
