/*
 * Exposes a news model's fields as read-only cell properties. A companion observable collection
 * adds a Name so a grouped list can title each section.
 */
using CalsaNix.Models;
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;

namespace CalsaNix.ViewModels
{
    public class NewsCellViewModel
    {
        public readonly RvNewsModel Model;

        public NewsCellViewModel(RvNewsModel model)
        {
            Model = model;
        }

        public string Title { get { return Model.Titolo; } }

        public DateTime Date { get { return Model.Data; } }

        public string Image { get { return Model.FotoSpecifica; } }

        public string Url { get { return Model.UrlArticolo; } }
    }

	/// <summary>
	/// NewsViewModel fills one of these per section and sets Name to the section title.
	/// </summary>
	public class NewsCellViewModelCollection : ObservableCollection<NewsCellViewModel>
	{
		public NewsCellViewModelCollection(IEnumerable<NewsCellViewModel> collection)
			: base(collection)
		{
		}

		public string Name { get; set; }
	}
}
