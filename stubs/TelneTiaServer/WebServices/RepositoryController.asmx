<%@ WebService Class="TelneTiaServer.RepositoryController, TelneTiaServer" %>
