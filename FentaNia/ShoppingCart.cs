/*
 * Plain data classes: a ViewModel holds Sections, and each Section has a Title and a List of
 * ShoppingCart entries pairing a Date with an Amount.
 */
using System;
using System.Collections.Generic;

namespace FentaNia
{
    public class ShoppingCart
    {
        public ShoppingCart()
        {
        }

        public DateTime Date { get; set; }

        public double Amount { get; set; }
    }

    public class Section
    {
        public string Title { get; set; }

        public IEnumerable<ShoppingCart> List { get; set; }
    }


    public class ViewModel
    {
        public IEnumerable<Section> List { get; set; }
    }
}
