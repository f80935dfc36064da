/*
 * Holds the page settings for the export: orientation, gridlines, six header and footer texts, and
 * view mode. Each setter raises a property-changed notification for the bound dialog. Skeleton
 * converts to and from the saved form, and the header drop-down options are filled from outside.
 */
using JetBrains.Annotations;

namespace Teldetix.Ntable.Export {
	public class PrintOptions : NotifyPropertyChangedClass {
		/// <summary>
		/// Null rather than an empty string is the value for every blank header or footer.
		/// </summary>
		private const string EmptyHeader = null;
		private bool _landscapeOrientation;
		private string _leftHeader;
		private string _centerHeader;
		private string _rightHeader;
		private string _leftFooter;
		private string _centerFooter;
		private string _rightFooter;
		private bool _pageLayoutView;
		private string[] _headersDropDownOptions;

		[UsedImplicitly]
		public bool LandscapeOrientation {
			get => _landscapeOrientation;
			set {
				_landscapeOrientation = value;
				NotifyPropertyChanged();
			}
		}

		/// <summary>
		/// Portrait and landscape are separate bindable flags. Only the landscape flag is saved,
		/// and the skeleton setter derives portrait from it.
		/// </summary>
		private bool _portraitOrientation = true;

		[UsedImplicitly]
		public bool PortraitOrientation {
			get => _portraitOrientation;
			set {
				_portraitOrientation = value;
				NotifyPropertyChanged();
			}
		}

		private bool _showGridlines = true;

		[UsedImplicitly]
		public bool ShowGridlines {
			get => _showGridlines;
			set {
				_showGridlines = value;
				NotifyPropertyChanged();
			}
		}

		[UsedImplicitly]
		public string LeftHeader {
			get => _leftHeader;
			set {
				_leftHeader = value;
				NotifyPropertyChanged();
				// The enabled flag depends on the text, so both change notifications are raised
				// together. The other five header and footer setters do the same.
				NotifyPropertyChanged(nameof(LeftHeaderIsEnabled));
			}
		}

		[UsedImplicitly]
		public bool LeftHeaderIsEnabled => !LeftHeader.IsNullOrWhiteSpace() && LeftHeader.Length > 10;

		[UsedImplicitly]
		public string CenterHeader {
			get => _centerHeader;
			set {
				_centerHeader = value;
				NotifyPropertyChanged();
				NotifyPropertyChanged(nameof(CenterHeaderIsEnabled));
			}
		}

		[UsedImplicitly]
		public bool CenterHeaderIsEnabled => !CenterHeader.IsNullOrWhiteSpace() && CenterHeader.Length > 10;

		[UsedImplicitly]
		public string RightHeader {
			get => _rightHeader;
			set {
				_rightHeader = value;
				NotifyPropertyChanged();
				NotifyPropertyChanged(nameof(RightHeaderIsEnabled));
			}
		}

		[UsedImplicitly]
		public bool RightHeaderIsEnabled => !RightHeader.IsNullOrWhiteSpace() && RightHeader.Length > 10;

		[UsedImplicitly]
		public string LeftFooter {
			get => _leftFooter;
			set {
				_leftFooter = value;
				NotifyPropertyChanged();
				NotifyPropertyChanged(nameof(LeftFooterIsEnabled));
			}
		}

		[UsedImplicitly]
		public bool LeftFooterIsEnabled => !LeftFooter.IsNullOrWhiteSpace() && LeftFooter.Length > 10;

		[UsedImplicitly]
		public string CenterFooter {
			get => _centerFooter;
			set {
				_centerFooter = value;
				NotifyPropertyChanged();
				NotifyPropertyChanged(nameof(CenterFooterIsEnabled));
			}
		}

		[UsedImplicitly]
		public bool CenterFooterIsEnabled => !CenterFooter.IsNullOrWhiteSpace() && CenterFooter.Length > 10;

		[UsedImplicitly]
		public string RightFooter {
			get => _rightFooter;
			set {
				_rightFooter = value;
				NotifyPropertyChanged();
				NotifyPropertyChanged(nameof(RightFooterIsEnabled));
			}
		}

		[UsedImplicitly]
		public bool RightFooterIsEnabled => !RightFooter.IsNullOrWhiteSpace() && RightFooter.Length > 10;

		private bool _normalView = true;

		[UsedImplicitly]
		public bool NormalView {
			get => _normalView;
			set {
				_normalView = value;
				NotifyPropertyChanged();
			}
		}

		[UsedImplicitly]
		public bool PageLayoutView {
			get => _pageLayoutView;
			set {
				_pageLayoutView = value;
				NotifyPropertyChanged();
			}
		}

		public PrintOptionsSkeleton Skeleton {
			// Only the landscape and page-layout flags are stored. Portrait and normal view are
			// rebuilt from them on restore.
			get =>
				new PrintOptionsSkeleton {
					LandscapeOrientation = LandscapeOrientation,
					ShowGridlines = ShowGridlines,
					LeftHeader = LeftHeader,
					CenterHeader = CenterHeader,
					RightHeader = RightHeader,
					LeftFooter = LeftFooter,
					CenterFooter = CenterFooter,
					RightFooter = RightFooter,
					PageLayoutView = PageLayoutView
				};
			set {
				// With no saved options, the defaults are landscape, gridlines shown, all headers
				// and footers empty, and normal view.
				if (value == null) {
					LandscapeOrientation = true;
					PortraitOrientation = false;
					ShowGridlines = true;
					LeftHeader = EmptyHeader;
					CenterHeader = EmptyHeader;
					RightHeader = EmptyHeader;
					LeftFooter = EmptyHeader;
					CenterFooter = EmptyHeader;
					RightFooter = EmptyHeader;
					NormalView = true;
					PageLayoutView = false;
				} else {
					LandscapeOrientation = value.LandscapeOrientation;
					PortraitOrientation = !LandscapeOrientation;
					ShowGridlines = value.ShowGridlines;
					// Blank or whitespace saved text is normalized to null, matching the
					// no-saved-data case.
					LeftHeader = value.LeftHeader.IsNullOrWhiteSpace() ? EmptyHeader : value.LeftHeader;
					CenterHeader = value.CenterHeader.IsNullOrWhiteSpace() ? EmptyHeader : value.CenterHeader;
					RightHeader = value.RightHeader.IsNullOrWhiteSpace() ? EmptyHeader : value.RightHeader;
					LeftFooter = value.LeftFooter.IsNullOrWhiteSpace() ? EmptyHeader : value.LeftFooter;
					CenterFooter = value.CenterFooter.IsNullOrWhiteSpace() ? EmptyHeader : value.CenterFooter;
					RightFooter = value.RightFooter.IsNullOrWhiteSpace() ? EmptyHeader : value.RightFooter;
					// Normal view and page layout are kept mutually exclusive by deriving one from
					// the other.
					NormalView = !value.PageLayoutView;
					PageLayoutView = value.PageLayoutView;
				}
			}
		}

		[UsedImplicitly]
		public string[] HeadersDropDownOptions {
			get => _headersDropDownOptions;
			set {
				_headersDropDownOptions = value;
				NotifyPropertyChanged();
			}
		}
	}
}
