/*
 * Holds a fixed in-memory table of legend entries, each pairing a description with a short code
 * and a grouping type. Callers fetch the entries of one type; all six shipped entries share the
 * same type.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace RocketHelp.Shared
{
    public class Legends
    {
        public class Legend
        {
            public string Descricao;
            public string Valor;
            public string Tipo;
        }

        /// <summary>
        /// Shared static list; being public and mutable, entries added elsewhere also become
        /// visible to GetLegends.
        /// </summary>
        public static List<Legend> ListLegends = new List<Legend>
        {
            new Legend{Descricao = "1101 OS Manutenção Corretiva",Valor = "M",Tipo = "Tipos de OS"},
            new Legend{Descricao = "1102 OS Vendas Instalação",Valor = "V",Tipo = "Tipos de OS"},
            new Legend{Descricao = "1103 OS Manutenção Preventiva",Valor = "P",Tipo = "Tipos de OS"},
            new Legend{Descricao = "1104 OS Vendas Ampliação",Valor = "A",Tipo = "Tipos de OS"},
            new Legend{Descricao = "1106 OS Retirada Equipamento",Valor = "R",Tipo = "Tipos de OS"},
            new Legend{Descricao = "1107 OS Interna",Valor = "I",Tipo = "Tipos de OS"}           
        };

        public static IEnumerable<Legend> GetLegends(string tipo)
        {
            // The filter is deferred LINQ: it runs again on each enumeration, and the type match
            // is exact and case-sensitive.
            var legends = ListLegends.Where(x => x.Tipo == tipo);
            // An unmatched type throws instead of returning an empty sequence, so callers must
            // pass a type present in the list.
            if (legends.Count() <= 0)
            {
                throw new Exception("Nenhuma legendas foi retornada para o filtro informado.");
            }

            return legends;
        }
                
    }
}
