/*
 * Holds one cost allocation entry for binding; each setter uses SetProperty, which raises change
 * notification only when the new value differs.
 */
namespace Norvovik.ViewModel;

using System.ComponentModel.DataAnnotations;
using CommunityToolkit.Mvvm.ComponentModel;

public class RasporedTroskaViewModel : ObservableObject {
	private string _konto;
	private string _naziv;
	private string _objekat;
	private decimal _iznos;
	private string _opis;
	public decimal Iznos
	{
		get => _iznos;
		set => SetProperty(ref _iznos, value);
	}

	/// <summary>
	/// The length and required attributes take effect only where a validator reads them; the
	/// setters do not check them.
	/// </summary>
	[MaxLength(10)]
	[Required]
	public string Konto
	{
		get => _konto;
		set => SetProperty(ref _konto, value);
	}
	public string Naziv
	{
		get => _naziv;
		set => SetProperty(ref _naziv, value);
	}

	[MaxLength(6)]
	public string Objekat
	{
		get => _objekat;
		set => SetProperty(ref _objekat, value);
	}

	public string Opis
	{
		get => _opis;
		set => SetProperty(ref _opis, value);
	}

}
