/*
 * Exposes a related-article model's fields as read-only cell properties. A companion observable
 * collection adds a Name so a grouped list can title each section.
 */
using System;
using CalsaNix.Models;
using System.Collections.ObjectModel;
using System.Collections.Generic;

namespace CalsaNix.ViewModels
{
	public class RelatedArticleCellViewModel
	{
		public readonly RelatedArticleModel Model;

		public RelatedArticleCellViewModel(RelatedArticleModel model)
		{
			Model = model;
		}

		public string Title { get { return Model.Title; } }

		public DateTime Date { get { return Model.Date; } }

		public string Url { get { return Model.Url; } }

		/// <summary>
		/// Returns the stored source value unchanged. Any display mapping of it is left to the
		/// binding.
		/// </summary>
		public string Source { get { return Model.Source; } }
	}

	/// <summary>
	/// Same shape as NewsCellViewModelCollection: items passed in at construction plus a settable
	/// group title.
	/// </summary>
	public class RelatedArticleCellViewModelCollection : ObservableCollection<RelatedArticleCellViewModel>
	{
		public RelatedArticleCellViewModelCollection(IEnumerable<RelatedArticleCellViewModel> collection)
			: base(collection)
		{
		}

		public string Name { get; set; }
	}
}
