using System;
using CalsaNix.Models;

namespace CalsaNix.ViewModels
{
    /// <summary>
    /// The TicCellViewModel class
    /// </summary>
    public class TicCellViewModel : ViewModelBase
    {
        /// <summary>
        /// The tic model
        /// </summary>
        public readonly TicModel TicModel;

        /// <summary>
        /// Initializes a new instance of the <see cref="TicCellViewModel"/> class.
        /// </summary>
        /// <param name="ticModel">The tic model.</param>
        public TicCellViewModel(TicModel ticModel)
            : base()
        {
            // The model is kept as given; every other property reads from it.
            TicModel = ticModel;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is central.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is central; otherwise, <c>false</c>.
        /// </value>
        public bool IsCentral { get; set; }

        /// <summary>
        /// Gets the title.
        /// </summary>
        /// <value>
        /// The title.
        /// </value>
        public string Title
        {
            get { return TicModel.Title; }
        }

        /// <summary>
        /// Gets the picture URI.
        /// </summary>
        /// <value>
        /// The picture URI.
        /// </value>
        public Uri PictureUri
        {
            get { return TicModel.PictureUri; }
        }


        /// <summary>
        /// Gets the date.
        /// </summary>
        /// <value>
        /// The date.
        /// </value>
        public DateTime Date
        {
            get { return TicModel.DateStart; }
        }

        public DateTime DateEnd {
            get { return TicModel.DateEnd; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance has live video.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance has live video; otherwise, <c>false</c>.
        /// </value>
        public bool HasVideoLive
        {
            // Both sides are compared in UTC; this is true only while the start is still ahead and
            // the tic has a live feed.
            get { return TicModel.DateStart.ToUniversalTime() > DateTime.Now.ToUniversalTime() && TicModel.HasVideoLive; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance has video on demand.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance has video on demand; otherwise, <c>false</c>.
        /// </value>
        public bool HasVideoOnDemand
        {
            // On-demand is offered only while live video is not.
            get { return !HasVideoLive && TicModel.HasOnDemand; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is live.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is live; otherwise, <c>false</c>.
        /// </value>
        public bool IsLive
        {
            // Status 2 means live here, while LabelTimeVisible and LiveDisplayVisible read
            // TicModel.IsLive instead.
            get { return TicModel.Status == 2; }
        }

        public bool IsComingLive
        {
            // One minute or less to go, e.g. 45 seconds, counts as coming live, unless the tic is
            // already live.
            get { return HasVideoLive && (TicModel.TimeToLive.TotalMinutes <= 1) && !IsLive; }
        }

        public bool LabelTimeVisible
        {
            // The start is converted to local time and compared with local now.
            get { return !HasVideoLive && !TicModel.IsLive && (TicModel.DateStart.ToLocalTime() > DateTime.Now); }
        }

        public bool LiveDisplayVisible
        {
            get { return HasVideoLive && !TicModel.IsLive; }
        }


    }
}
