/*
 * Lets any IModel be passed where an IInspectionModel is expected.
 */
using Core.Sys;

namespace Ixrerio.MP.EWD.Model {

 public class InspectionModelWrapper : IInspectionModel {

  public IModel Model;
  public InspectionModelWrapper(IModel model) {
   this.Model = model;
  }
 }
}
