/*
 * Plain data record for a planned transaction; a new instance starts active with recurrence type
 * "Geen", and its setters raise no change notifications.
 */
using System;

namespace Bank_Models.Models
{
    public class GeplandeVerrichtingM
    {
        public int Id { get; set; }
        public DateTime Datum { get; set; }
        public string Categorie { get; set; }
        public decimal Bedrag { get; set; }
        public string Omschrijving { get; set; }
        public string Herhalingstype { get; set; } = "Geen";
        public bool Actief { get; set; } = true;
    }
}
